/// <summary>
/// Stages of cloud data handling, from neutral through download and resolve to done or failed.
/// </summary>
public enum CloudDataState
{
    Neutral,
    Offline,
    Downloading,
    Resolving,
    Done,
    Failed,
}
