// Stands in for Unity's mobile notification samples: the scripts import the namespace (NotificationSamples) but call nothing in it.
namespace NotificationSamples
{
	/// <summary>Present so the namespace exists for the scripts that import it; nothing in it is called.</summary>
	sealed class NotificationSamplesNamespace { }
}
