// Stands in for the native data collection plugin: the scripts import the namespace (NativeDataCollection) but call nothing in it.
namespace NativeDataCollection
{
	/// <summary>Present so the namespace exists for the scripts that import it; nothing in it is called.</summary>
	sealed class NativeDataCollectionNamespace { }
}
