// Stands in for I2 Localization: the scripts import the namespace (I2.Loc) but call nothing in it.
namespace I2.Loc
{
	/// <summary>Present so the namespace exists for the scripts that import it; nothing in it is called.</summary>
	sealed class I2LocNamespace { }
}
