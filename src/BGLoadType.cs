/// <summary>
/// Whether a background comes from the news backgrounds or from a resource path.
/// </summary>
public enum BGLoadType
{
    NewsBackgrounds,
    ResourcePath
}
