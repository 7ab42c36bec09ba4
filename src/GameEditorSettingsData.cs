/*
 * ScriptableObject asset holding the editor switches and fake event values that GameEditorSettings
 * serves through static properties.
 */
using UnityEngine;
using Google2u;
/// <summary>
/// using ScriptableObject for inspector input ease
/// </summary>
public class GameEditorSettingsData : ScriptableObject 
{
    public bool useCloudDataInEditor;
    public bool forceEventInEditor;
    public bool useLiveDominationData;
    public bool featuretteEnabled;
    public bool mobBossEnabled;
    public bool dontAllowMobBoss;
    public EventMode eventMode;
    [Header("Fake Data")]    
    public bool useFakeEventData; 
    public int testLeaderboardId;  
    /// <summary>
    /// The name fields start as empty strings rather than null.
    /// </summary>
    public string testSeasonalEventName = "";
    public string testEventName = "";
    public int testEnemyStartLevel;   
    public int testBlockStartLevel;   
    public int testEnemyLevelScaling;
    public int testBlockLevelScaling;
    /// <summary>
    /// A new asset starts with 4 and 3 here; the other numeric fields start at 0.
    /// </summary>
    public int testDominationBossEveryXWave = 4;
    public int testDominationBossCount = 3;  
    public LevelRule testRule;   
    public Loot testEventLoot;   
    public ColorType testColorBonus;   
    public  RaceDB.rowIds testRaceBonus;   
    public string endDate;
    [Header("Save data will not be saved to PlayFab")]
    public bool useRealPlayerData;
    public string realPlayerID = "";
    [Header("Dialog Tester")]
    public bool useTestDialogOnStart;
    /// <summary>
    /// The inspector shows this field as a text box at least 100 lines tall, scrolling past 1000
    /// lines.
    /// </summary>
    [TextArea(100,1000)]
    public string testDialog;


}
