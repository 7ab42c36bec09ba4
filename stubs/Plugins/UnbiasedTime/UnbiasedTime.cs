// Stands in for the UnbiasedTime plugin: the device clock, which nobody tampers with here.
using System;

public class UnbiasedTime
{
	public static UnbiasedTime Instance { get; } = new UnbiasedTime();

	public DateTime Now() { return DateTime.Now; }
}
