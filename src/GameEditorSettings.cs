/*
 * Exposes an editor settings asset through static properties, so code can read test flags and fake
 * event values without holding a reference. The asset is assigned in the inspector, and the first
 * instance to run Awake becomes the one every property reads from; later copies destroy their
 * GameObject.
 */
using UnityEngine;

/// <summary>
/// Dont ever include this class or the ScriptableObject in your build
/// </summary>
public class GameEditorSettings : MonoBehaviour
{
    private static GameEditorSettings _instance;
    
    /// <summary>
    /// Inspector-assigned settings asset; every static property below dereferences it, so it must
    /// be set.
    /// </summary>
    [SerializeField] private GameEditorSettingsData data;

    public static GameEditorSettings Instance
    {
        get { return _instance; }
    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Access
    public static bool useCloudDataInEditor{get{return Instance.data.useCloudDataInEditor;}}
    /// <summary>
    /// Each property reads Instance.data on every access, so it reflects the asset's current
    /// fields, and reading any of them before an instance has woken, or with none present, throws
    /// NullReferenceException.
    /// </summary>
    public static bool forceEventInEditor{get{return Instance.data.forceEventInEditor;}}
    public static bool useLiveDominationData{get{return Instance.data.useLiveDominationData;}}
    public static bool useFakeEventData {get{return Instance.data.useFakeEventData;}}
    public static int testLeaderboardId {get{ return Instance.data.testLeaderboardId;}}    
    public static bool mobBossEnabled {get{ return Instance.data.mobBossEnabled;}}    
    public static bool dontAllowMobBoss {get{ return Instance.data.dontAllowMobBoss;}}    
    public static bool featuretteEnabled {get{ return Instance.data.featuretteEnabled;}}    
    public static string testSeasonalEventName {get { return Instance.data.testSeasonalEventName;}}
    /// <summary>
    /// Returns the asset's eventMode field, not a field named testEventMode.
    /// </summary>
    public static EventMode testEventMode {get { return Instance.data.eventMode;}}
    public static string testEventName {get { return Instance.data.testEventName;}}
    public static int testEnemyStartLevel {get { return Instance.data.testEnemyStartLevel;}}    
    public static int testBlockStartLevel {get { return Instance.data.testBlockStartLevel;}}    
    public static int testEnemyLevelScaling {get { return Instance.data.testEnemyLevelScaling;}}
    public static int testBlockLevelScaling {get { return Instance.data.testBlockLevelScaling;}}
    public static int testDominationBossEveryXWave {get { return Instance.data.testDominationBossEveryXWave;}}
    public static int testDominationBossCount {get { return Instance.data.testDominationBossCount;}}
    public static LevelRule testRule {get { return Instance.data.testRule;}}    
    public static Loot testEventLoot {get { return Instance.data.testEventLoot;}}    
    public static ColorType testColorBonus {get { return Instance.data.testColorBonus;}}    
    /// <summary>
    /// Race values are RaceDB row ids, the same type Paradigm uses for raceBonus.
    /// </summary>
    public static Google2u.RaceDB.rowIds testRaceBonus {get { return Instance.data.testRaceBonus;}}    
    public static string endDate{get{ return Instance.data.endDate; }}    
    public static bool useRealPlayerData{get{ return Instance.data.useRealPlayerData; }}
    public static string realPlayerID{get{return Instance.data.realPlayerID;}}
    public static bool useTestDialogOnStart{get{return Instance.data.useTestDialogOnStart;}}
    public static string testDialog{get{return Instance.data.testDialog;}}
}
