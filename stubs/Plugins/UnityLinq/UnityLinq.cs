// Stands in for LINQ to GameObject (Unity.Linq): the scripts import the namespace (Unity.Linq) but call nothing in it.
namespace Unity.Linq
{
	/// <summary>Present so the namespace exists for the scripts that import it; nothing in it is called.</summary>
	sealed class UnityLinqNamespace { }
}
