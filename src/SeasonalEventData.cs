/*
 * Describes one seasonal event: its active flag, mode, minimum app version, name, asset folder and
 * loot. The bool constructor builds a test event in hidden-stuff mode, using the editor's test
 * name as both the name and the folder.
 */
using UnityEngine;

[SerializeField]
public struct SeasonalEventData
{
    public bool eventActive;
    public EventMode eventMode;
    public string minAppVersion;
    public string eventName;
    public string eventFolder;
    public Loot loot;

    public SeasonalEventData(bool _eventActive)
    {
        eventActive = _eventActive;
        eventMode = EventMode.HiddenStuff;
        minAppVersion = Application.version;
        eventName = GameEditorSettings.testSeasonalEventName;
        eventFolder = GameEditorSettings.testSeasonalEventName;
        loot = Loot.None;
    }
}
