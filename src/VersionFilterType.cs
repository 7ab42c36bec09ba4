/// <summary>
/// Which game versions get a news post: all of them (None), only those in its include list, or all
/// but those in its exclude list.
/// </summary>
public enum VersionFilterType { None, TargetSpecificVersions, ExcludeSpecificVersions }
