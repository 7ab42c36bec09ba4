/// <summary>
/// Chooses between a single-button and a double-button layout.
/// </summary>
public enum ButtonOption { SINGLE, DOUBLE }; 
