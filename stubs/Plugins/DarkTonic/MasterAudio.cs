// Stands in for Dark Tonic's Master Audio: the scripts import the namespace (DarkTonic.MasterAudio) but call nothing in it.
namespace DarkTonic.MasterAudio
{
	/// <summary>Present so the namespace exists for the scripts that import it; nothing in it is called.</summary>
	sealed class MasterAudioNamespace { }
}
