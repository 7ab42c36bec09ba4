/// <summary>
/// Context the hero panel opens in: normal, combat setup or event combat setup.
/// </summary>
public enum HeroPanelMode { NORMAL, EVENT_COMBAT_SETUP, COMBAT_SETUP }
