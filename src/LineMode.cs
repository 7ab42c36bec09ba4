/// <summary>
/// Three line modes: short, long and ricochet.
/// </summary>
public enum LineMode { Short, Long, Ricochet }
