/// <summary>
/// The three combat render layers a visual can be assigned to.
/// </summary>
public enum CombatRenderLayer { Layer0, Layer1, Layer2 }
