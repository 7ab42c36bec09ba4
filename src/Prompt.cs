/// <summary>
/// Callback that receives the player's answer to a prompt as a bool.
/// </summary>
public delegate void PromptDelegate(bool result);
