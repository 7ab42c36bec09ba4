/// <summary>
/// Whether a refresh redraws everything or only what changed.
/// </summary>
public enum RefreshMode { ALL, DIFFERENCE_ONLY }
