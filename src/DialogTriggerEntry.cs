/*
 * One serializable dialog trigger entry that ties a dialog file to a level, progress values, a
 * player action, and interaction and end modes.
 */
using UnityEngine;

[System.Serializable]
public struct DialogTriggerEntry
{
    public string dialogFileName;
    public LevelData levelData;
    public int playerProgress;
    public int taskProgress;
    public PlayerAction playerAction;
    public DialogInteractionMode dialogInteractionMode;
    public DialogEndAction dialogEndAction;
}
