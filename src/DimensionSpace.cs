/// <summary>
/// Whether a position is given in world space or screen space.
/// </summary>
public enum DimensionSpace { World, Screen }
