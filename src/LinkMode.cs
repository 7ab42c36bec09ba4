/// <summary>
/// Whether a link is opened as a deep link or as a web link.
/// </summary>
public enum LinkMode { KTPlayDeepLink, WebLink };
