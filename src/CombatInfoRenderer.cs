/*
 * Fills two combat UI labels with localized text. The top label shows the chapter or event title
 * with the level number. The second label shows the current wave with a difficulty tag or, in the
 * two endless modes, the running score, and in those modes the title slot shows the danger level
 * instead. Start waits for SpawnManager's level data. While enabled, the labels refresh through
 * SpawnManager.OnWaveEnded and CombatManager.OnUpdateScore, and CombatManager calls UpdateThreat
 * when the danger level rises.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatInfoRenderer : MonoBehaviour {

	public Text chapterNameLabel;
	public Text waveLabel;

    #region Instance
    public static CombatInfoRenderer Instance
    {
        get { return _instance; }
    }
    static CombatInfoRenderer _instance;
    #endregion

    #region Unity Functions
    void Awake ()
    {
        // Keeps the first instance as the shared singleton; any later copy destroys its own
        // GameObject.
        if ( _instance == null ) _instance = this;
        if ( _instance != this ) Destroy( gameObject );
    }
	void OnEnable () {
		SpawnManager.OnWaveEnded += UpdateWave;
        CombatManager.OnUpdateScore += RenderScore;
    }
	void OnDisable () {
		SpawnManager.OnWaveEnded -= UpdateWave;
        CombatManager.OnUpdateScore -= RenderScore;
    }
    void Start () {
		// levelData is tested as a Unity object, so an unassigned asset counts as false; the
		// labels are then blanked and InitializeRenderer is retried once, by name, after 0.1
		// seconds, with no further retry.
		if(SpawnManager.Instance.levelData){
			InitializeRenderer();
		} else {
			chapterNameLabel.text = string.Empty;
			waveLabel.text = string.Empty;
			Invoke("InitializeRenderer", 0.1f);
		}
	}
    #endregion

	void InitializeRenderer () {

		switch (SpawnManager.Instance.levelData.levelType) {
		case LevelType.MainCampaign:
			// The chapter name comes from the chapter table row for the level's chapter, in the
			// column given by the current language, upper-cased and followed by the one-based
			// level number (levelIndex 0 shows as 1).
			chapterNameLabel.text = string.Format("{0} {1}", Google2u.ChapterDB.Instance.GetRow(SpawnManager.Instance.levelData.chapter).GetStringDataByIndex((int)GameManager.language).ToUpper(), SpawnManager.Instance.levelData.levelIndex+1);
			break;
		case LevelType.Event:
			// Endless event modes put the danger level in the title slot instead of the event
			// name.
			if(SpawnManager.Instance.levelData.gamePlayType == GamePlayType.DominationEndless || SpawnManager.Instance.levelData.gamePlayType == GamePlayType.MobBossEndless)
				UpdateThreat();
			else
				chapterNameLabel.text = string.Format("{0} {1}", SpecialEventManager.Instance.eventData.eventName.ToUpper(), SpawnManager.Instance.levelData.levelIndex+1);
			break;
		}

		// Non-endless levels show the wave line; endless levels reuse the same label for the score
		// and start it at 0.
		if(SpawnManager.Instance.levelData.gamePlayType != GamePlayType.DominationEndless && SpawnManager.Instance.levelData.gamePlayType != GamePlayType.MobBossEndless)
			UpdateWave();
		
		if(SpawnManager.Instance.levelData.gamePlayType == GamePlayType.DominationEndless || SpawnManager.Instance.levelData.gamePlayType == GamePlayType.MobBossEndless)
			RenderScore(0);
			
	}
	void UpdateWave () {
		// The wave line is rewritten only while the current wave does not exceed the final wave,
		// so after the last wave the label keeps its last text. For example, wave 3 on a campaign
		// level with one star reads as the localized wave word, then 3, then the Normal tag in
		// parentheses.
		if(SpawnManager.Instance.GetCurrentWave() <= SpawnManager.Instance.GetFinalWave())
			waveLabel.text = string.Format("{0} {1} {2}", Google2u.CombatDB.Instance.GetRow(Google2u.CombatDB.rowIds.Wave).GetStringDataByIndex((int)GameManager.language).ToUpper(), SpawnManager.Instance.GetCurrentWave(), difficultyLabel);
	}
	/// <summary>
	/// Maps the stars already earned on a main-campaign level to a difficulty name: 0 gives Easy, 1
	/// gives Normal, and 2 or more gives Hard. Other level types get an empty string, so the wave
	/// line ends with a trailing space.
	/// </summary>
	string difficultyLabel {
		get {
			if(SpawnManager.Instance.levelData.levelType == LevelType.MainCampaign) {

				Google2u.UIDB.rowIds label = Google2u.UIDB.rowIds.Easy;

				switch (SpawnManager.Instance.levelData.starsAchieved) {
				case 0:
					label = Google2u.UIDB.rowIds.Easy;
					break;
				case 1:
					label = Google2u.UIDB.rowIds.Normal;
					break;
				case 2:
					label = Google2u.UIDB.rowIds.Hard;
					break;
				default:
					label = Google2u.UIDB.rowIds.Hard;
					break;
				}
				return string.Format("( {0} )", Google2u.UIDB.Instance.GetRow(label).GetStringDataByIndex((int)GameManager.language).ToUpper());
			} else {
				return string.Empty;
			}
		}
	}
	public void UpdateThreat () {
		// Guards on the endless modes itself, so calls in other modes change nothing; the shown
		// value is currentDangerLevel plus one.
		if(SpawnManager.Instance.levelData.gamePlayType == GamePlayType.DominationEndless || SpawnManager.Instance.levelData.gamePlayType == GamePlayType.MobBossEndless)
			chapterNameLabel.text = string.Format("{0} {1}", Google2u.CombatDB.Instance.GetRow(Google2u.CombatDB.rowIds.DangerLevel).GetStringDataByIndex((int)GameManager.language).ToUpper(), CombatManager.Instance.currentDangerLevel+1);
	}
	void RenderScore ( int currentScore ) {
		// Receives the running total from CombatManager.OnUpdateScore; outside the endless modes
		// the event still arrives but the label is left alone.
		if(SpawnManager.Instance.levelData.gamePlayType == GamePlayType.DominationEndless || SpawnManager.Instance.levelData.gamePlayType == GamePlayType.MobBossEndless)
			waveLabel.text = string.Format("{0} : {1}", Google2u.CombatDB.Instance.GetRow(Google2u.CombatDB.rowIds.Score).GetStringDataByIndex((int)GameManager.language).ToUpper(), currentScore);
	}

}
