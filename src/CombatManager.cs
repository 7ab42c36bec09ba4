/*
 * Runs the turn loop of a combat level. Each war pod in battleTeamManager.warPods takes one turn
 * in list order, then each enemy in SpawnManager.enemyList acts once, then the round ends and
 * SpawnManager shuffles the enemies. Start caches whether the mode is endless and initializes
 * combat after 0.1 seconds. OnCombatSceneLoaded then runs the ability checks and asks SpawnManager
 * to spawn a wave, and the OnEnemiesSpawned callback starts turn checking. CheckTurns is driven by
 * EndTurn, ResumeCombat and StartNewRound, using playerTurn and enemyTurn as cursors, while score
 * and turn ends are broadcast through static events.
 */
using UnityEngine;
using UnityEngine.U2D;

public class CombatManager : MonoBehaviour {
	
	public BattleTeamManager battleTeamManager;
	
	public LevelRule levelRule { get; private set; }

	/// <summary>
	/// Backing field for the static forceRealTime property, which reads and writes it on the
	/// singleton instance.
	/// </summary>
	bool _forceRealTime = false;

	/// <summary>
	/// Cursors pointing at the next pod and the next enemy to act; CheckTurns advances them and
	/// ResetTurns sets both back to 0.
	/// </summary>
	int playerTurn = 0;
	int enemyTurn = 0;
	int _score;

	/// <summary>
	/// Counters for PlayerActionTracker reports; both start at 1, roundReportCount restarts at 1
	/// with each reported wave, and only values 1 through 10 send a numbered event.
	/// </summary>
	int roundReportCount = 1;
	int waveReportCount = 1;

	public delegate void EndTurnEvent ();
	public static event EndTurnEvent OnEndTurn;

	public delegate void UpdateScoreEvent ( int newScore );
	public static event UpdateScoreEvent OnUpdateScore;

	#region Properties
	#region Instance
	public static CombatManager Instance {
		get { return _instance; }
	}
	static CombatManager _instance;
	#endregion
	public int score {
		get { return _score; }
	}
	/// <summary>
	/// Returns the next round number to report, which after ReportRounds is one more than the
	/// rounds started in the current wave.
	/// </summary>
	public int totalRounds {
		get { return roundReportCount; }
	}
	#endregion


	/// <summary>
	/// The level total only grows, the wave total is cleared when CheckTurns ends a non-endless
	/// wave, and the round total is cleared in EndRound; in endless mode a round total of 0 is what
	/// lets an empty board spawn a new wave.
	/// </summary>
	public int totalPlayerTurnsTakenThisWave = 0;
	public int totalPlayerTurnsTakenThisLevel = 0;
	public int totalPlayerTurnsTakenThisRound = 0;

	/// <summary>
	/// Zero-based; raised only by IncreaseDangerLevel and displayed plus one by CombatInfoRenderer.
	/// </summary>
	public int currentDangerLevel { get; private set; }

	CombatCharacter lastActiveWarPod;

	[SerializeField]
	GameObject decayEffect;

	[SerializeField]
	SpriteRenderer combatBackground;
	[SerializeField]
	SpriteRenderer grid;

	[SerializeField]
	Transform tilesGroup;
	[SerializeField]
	Transform glowsGroup;

	bool isEndless;
	#region Unity Functions
	void Awake () {
		if ( _instance == null ) _instance = this;
		if ( _instance != this ) Destroy( gameObject );
	}

	void Start () {
		// Cached once; it decides whether a spawn resets turns and reports a wave, and how
		// CheckTurns treats an empty enemy list.
		isEndless = SpawnManager.Instance.levelData.gamePlayType == GamePlayType.DominationEndless || SpawnManager.Instance.levelData.gamePlayType == GamePlayType.MobBossEndless;

		Invoke("InitializeCombat", 0.1f);
		KTPlayManager.Instance.PreloadInterstitial("299");
	}

	void OnEnable () {
		SpawnManager.OnEnemiesSpawned += OnEnemiesSpawned;
		SpawnManager.OnEnemiesCleared += OnEnemiesCleared;
		SpawnManager.OnEnemyDestroyed += OnEnemyDestroyed;
		SpawnManager.OnBlockDestroyed += OnBlockDestroyed;
	}

	void OnDisable () {
		SpawnManager.OnEnemiesSpawned -= OnEnemiesSpawned;
		SpawnManager.OnEnemiesCleared -= OnEnemiesCleared;
		SpawnManager.OnEnemyDestroyed -= OnEnemyDestroyed;
		SpawnManager.OnBlockDestroyed -= OnBlockDestroyed;
	}
	#endregion
	
	/// <summary>
	/// Sets the level rule and decay effect, clears the turn cursors and report counters, then
	/// prepares the team, announces the current wave out of the final wave, loads the background
	/// and reports combat start.
	/// </summary>
	void InitializeCombat () {
		SetLevelEffects();
		ResetTurns();

		roundReportCount = 1;
		waveReportCount = 1;

		battleTeamManager.InitializeTeam();
		WaveAnnouncerManager.Instance.ShowNextWaveAnnouncement(SpawnManager.Instance.GetCurrentWave(), SpawnManager.Instance.GetFinalWave());
		
		InitializeCombatBG();

		PlayerActionTracker.Instance.ReportAction(PlayerAction.OnCombatStart);
	}

	public int GetCurrentPlayerTurn () {
		return playerTurn;
	}
	public int GetCurrentEnemyTurn () {
		return enemyTurn;
	}

	/// <summary>
	/// The ability checks all run synchronously here, before SpawnManager's SpawnWave is invoked by
	/// name 0.5 seconds later.
	/// </summary>
	public void OnCombatSceneLoaded () {
		#region Abiility Check
		AbilityManager.Instance.CheerleaderAbilityCheck();
		AbilityManager.Instance.ShockProofAbilityCheck();
		AbilityManager.Instance.BurnProofAbilityCheck();
		AbilityManager.Instance.CryoProofAbilityCheck();
		AbilityManager.Instance.AcidProofAbilityCheck();
		AbilityManager.Instance.MaintenanceAbilityCheck();
		AbilityManager.Instance.AntiVirusAbilityCheck();
		AbilityManager.Instance.TranquilityAbilityCheck();
		AbilityManager.Instance.FreeFlowAbilityCheck();
		AbilityManager.Instance.MarksmanAbilityCheck();
		AbilityManager.Instance.BouncerAbilityCheck();
		
		AbilityManager.Instance.SuperchargerAbilityCheck();
		AbilityManager.Instance.PartnerAbilityCheck();
		AbilityManager.Instance.LegionAbilityCheck();
		AbilityManager.Instance.RebelAbilityCheck();
		AbilityManager.Instance.VampiricAbilityCheck();
		AbilityManager.Instance.MaxHPUpCheck();
		AbilityManager.Instance.AttackUpCheck();
		AbilityManager.Instance.BurnResistCheck();
		AbilityManager.Instance.CryoResistCheck();
		AbilityManager.Instance.ShockResistCheck();
		AbilityManager.Instance.AcidResistCheck();
		AbilityManager.Instance.StasisResistCheck();
		AbilityManager.Instance.DecayResistCheck();
		AbilityManager.Instance.HackResistCheck();
		AbilityManager.Instance.PanicResistCheck();
		#endregion Abiility Check
		

		SpawnManager.Instance.Invoke("SpawnWave", 0.5f);

		battleTeamManager.ResetAllPodRotations();
	}

	/// <summary>
	/// In non-endless modes each new wave resets the cursors so the first pod acts again, and it is
	/// reported as a new wave; endless spawns leave the cursors where they are. Turn checking
	/// resumes after 0.2 seconds.
	/// </summary>
	void OnEnemiesSpawned () {
		if(!isEndless) ResetTurns();
		base.Invoke("CheckTurns", 0.2f);
		if(!isEndless) ReportWaves();
	}
	void OnEnemiesCleared () {
		PlayerActionTracker.Instance.ReportAction(PlayerAction.OnAllEnemiesCleared);
	}

	/// <summary>
	/// Cancels only a pending delayed CheckTurns; a turn already handed to a unit is not stopped.
	/// </summary>
	public void PauseCombat () {
		CancelInvoke("CheckTurns");
	}
	public void ResumeCombat () {
		CheckTurns();
	}
	/// <summary>
	/// Steps the player cursor back one, clamped at 0, so the next CheckTurns gives the same pod
	/// another turn. For example, after pod 1 acts playerTurn is 2, and WaitTurn sets it back to 1.
	/// </summary>
	public void WaitTurn () {
		playerTurn--;
		if(playerTurn < 0) playerTurn = 0;
	}

	public void ResetTurns () {
		playerTurn = 0;
		enemyTurn = 0;
	}
	/// <summary>
	/// CheckTurns runs before OnEndTurn is raised, so listeners see the cursors already moved to
	/// the next unit.
	/// </summary>
	public void EndTurn () {
		CheckTurns(); 
		if(OnEndTurn != null) OnEndTurn();
	}

	/// <summary>
	/// Checks run in a fixed order: skip dummy pods, show defeat at zero health, handle an empty
	/// enemy list, give the next pod its turn, then the next enemy, and otherwise end the round.
	/// </summary>
	void CheckTurns () {
      SkipDummyPod();

		if(HealthMeterManager.Instance.GetCurrentHealth() <= 0) {
			EndGameManager.Instance.ShowDefeat();
			return;
		}

		// && binds tighter than ||, so this means either a non-endless mode with no enemies, or
		// endless mode with no enemies and no player turn yet this round. An endless board cleared
		// mid-round runs the remaining pod turns, then EndRound.
		if(!isEndless && SpawnManager.Instance.enemyList.Count == 0 || isEndless && SpawnManager.Instance.enemyList.Count == 0 && totalPlayerTurnsTakenThisRound == 0) {

			if(!isEndless){
				battleTeamManager.ToggleAllPodsDim(false);
				battleTeamManager.RefreshStatusEffects();
				totalPlayerTurnsTakenThisWave = 0;
				SpawnManager.Instance.EndWave();
			} else {
				SpawnManager.Instance.SpawnWave();
			}
			return; // skip control back to player if all enemies are killed
		}

		// A pod in stasis has its status effects processed and loses its turn, and EndTurn moves
		// on to the next unit at once.
		if(playerTurn < battleTeamManager.warPods.Count) {
			
			battleTeamManager.ReorderSortingGroup(battleTeamManager.warPods[playerTurn]);

			if (battleTeamManager.warPods[playerTurn].HasStatusEffect(StatusEffect.STASIS)) {
				battleTeamManager.warPods[playerTurn].ProcessStatusEffects();
				playerTurn++;
				EndTurn();
				return;
			}

			SpawnManager.Instance.CascadeGenericBlocks();

			CombatHeroCardManager.Instance.ShowHeroCard(playerTurn);
			TurnAnnouncerManager.Instance.AnnounceTurn(battleTeamManager.warPods[playerTurn]);

			CharacterSuperManager.Instance.ToggleSuperBlock(false, this);

			// The cursor and all three turn totals advance as soon as the turn is handed over, not
			// when the pod finishes acting.
			playerTurn++;
			
			totalPlayerTurnsTakenThisLevel++;
			totalPlayerTurnsTakenThisWave++;
			totalPlayerTurnsTakenThisRound++;

		}else if(enemyTurn < SpawnManager.Instance.enemyList.Count) {
			
			// Enemy phase is reached only once playerTurn has passed every pod; each enemy acts
			// through SequenceAction, and one in stasis is skipped as pods are.
			battleTeamManager.ToggleAllPodsDim(false);

			if(SpawnManager.Instance.enemyList[enemyTurn].HasStatusEffect(StatusEffect.STASIS)){
				SpawnManager.Instance.enemyList[enemyTurn].ProcessStatusEffects();
				enemyTurn++;
				EndTurn();
				return;
			}

			SpawnManager.Instance.enemyList[enemyTurn].SequenceAction();
			enemyTurn++;

		} else {
			// Every pod and enemy has had its turn; the next round starts through StartNewRound.
			battleTeamManager.ToggleAllPodsDim(false);
			EndRound();
		}
	}
	void EndRound () {
		totalPlayerTurnsTakenThisRound = 0;
		SpawnManager.Instance.ShuffleEnemies();
	}
	/// <summary>
	/// Resets the cursors so pods act first again, resumes checking after 0.4 seconds and reports
	/// the round start.
	/// </summary>
	public void StartNewRound () {
		ResetTurns();
		base.Invoke("CheckTurns", 0.4f);
		ReportRounds();
	}
	public void SetLastActiveWarPod ( CombatCharacter _lastActiveWarPod ) {
		lastActiveWarPod = _lastActiveWarPod;
	}


	public CombatCharacter GetLastActiveWarPod () {
		return lastActiveWarPod;
	}

	// Helps Skip a WarPod if its a dummy game object. This is needed for special event. 
	void SkipDummyPod(){
		// Recurses past consecutive pods named exactly "DummyPod" and stops at the end of the
		// list; with pods [A, DummyPod, DummyPod, B] and playerTurn 1, it leaves playerTurn at 3.
		if(playerTurn < battleTeamManager.warPods.Count && battleTeamManager.warPods[playerTurn].name == "DummyPod"){
         playerTurn++;
         SkipDummyPod();
      }
	}

	void InitializeCombatBG () {
		// Reads GameManager's current level data. For backgroundIndex n, it loads atlas
		// CombatBG/CombatBGAtlas{n} from Resources and takes sprites CombatBG{n} and GridTile from
		// it, so index 2 uses CombatBGAtlas2 and CombatBG2. A negative index, missing data or a
		// missing atlas leaves the sprites unchanged and only logs.
		if(GameManager.Instance.GetCurrentLevelData()) {
			if(GameManager.Instance.GetCurrentLevelData().backgroundIndex > -1) {
				int backgroundIndex = GameManager.Instance.GetCurrentLevelData().backgroundIndex;

				SpriteAtlas combatBgAtlas = Resources.Load<SpriteAtlas>(string.Format("CombatBG/CombatBGAtlas{0}", backgroundIndex));
				if(combatBgAtlas != null) {
					combatBackground.sprite = combatBgAtlas.GetSprite(string.Format("CombatBG{0}", backgroundIndex));
					grid.sprite = combatBgAtlas.GetSprite("GridTile");
				} else {
					Debug.LogError("No such BG exists in Resources/CombatBG");
				}
			} else {
				Debug.LogWarning("CombatBG: Index is not within range");
			}
		} else {
			Debug.LogWarning("CombatBG: Level Data Not Found");
		}	
	}

	void SetLevelEffects () {
		levelRule = LevelRule.None;

		// Domination endless levels take their rule from the domination event data; every other
		// level uses its own levelRule.
		if(SpawnManager.Instance.levelData.gamePlayType == GamePlayType.DominationEndless)
			levelRule = DominationEventManager.Instance.eventData.dominationRule;
		else
			levelRule = SpawnManager.Instance.levelData.levelRule;

		SetDecayEffect();
	}
	void SetDecayEffect () {
		// The decay effect is shown only for the DecayZone rule and hidden otherwise, so this must
		// run after levelRule is set.
		if(Instance.levelRule == LevelRule.DecayZone)
			decayEffect.SetActive(true);
		else
			decayEffect.SetActive(false);
	}

	#region Report Player Actions
	/// <summary>
	/// Sends a numbered round event only for rounds 1 to 10, then always increments the counter and
	/// sends OnNewRoundStart; the log prints the value after the increment.
	/// </summary>
	void ReportRounds () {

		switch (roundReportCount) {
		case 1:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRound1Start);
			break;
		case 2:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRound2Start);
			break;
		case 3:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRound3Start);
			break;
		case 4:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRound4Start);
			break;
		case 5:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRound5Start);
			break;
		case 6:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRound6Start);
			break;
		case 7:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRound7Start);
			break;
		case 8:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRound8Start);
			break;
		case 9:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRound9Start);
			break;
		case 10:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnRound10Start);
			break;
		}

		roundReportCount ++;

		PlayerActionTracker.Instance.ReportAction(PlayerAction.OnNewRoundStart);

		Debug.Log(string.Format("<color=purple>Current Round {0}</color>", roundReportCount));
		
	}
	/// <summary>
	/// Only the first wave also tries to open the special event dialog. After the numbered wave
	/// event, round counting restarts at 1 and round 1 is reported, so each non-endless wave begins
	/// with its own first-round report.
	/// </summary>
	void ReportWaves () {

		Debug.Log("Reporting wave "+waveReportCount);
		switch (waveReportCount) {
		case 1:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnWave1Start);
			TriggerSpecialEventDialog();
			break;
		case 2:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnWave2Start);
			break;
		case 3:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnWave3Start);
			break;
		case 4:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnWave4Start);
			break;
		case 5:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnWave5Start);
			break;
		case 6:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnWave6Start);
			break;
		case 7:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnWave7Start);
			break;
		case 8:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnWave8Start);
			break;
		case 9:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnWave9Start);
			break;
		case 10:
			PlayerActionTracker.Instance.ReportAction(PlayerAction.OnWave10Start);
			break;
		}

		waveReportCount ++;
		roundReportCount = 1;

		ReportRounds();
	}


	#endregion

	/// <summary>
	/// Opens the dialog only on an event level whose index equals the player's event progress and
	/// only when fake event data is off. Languages other than English are skipped unless
	/// GameSettings allows them, and the dialog data is picked by levelIndex.
	/// </summary>
	void TriggerSpecialEventDialog () {
		if( SpawnManager.Instance.levelData.levelType == LevelType.Event &&
        PlayerDataManager.Instance.GetEventProgress() == SpawnManager.Instance.levelData.levelIndex && !GameEditorSettings.useFakeEventData) { 
			if(GameManager.language != (int)Language.English && !GameSettings.allowNonEnglishEventDialog)
				return;
		   	
			DialogMenu.Instance.StartDialog(SpecialEventManager.Instance.eventDialogDatas[SpawnManager.Instance.levelData.levelIndex], DialogLayout.Bottom, DialogInteractionMode.Clear, true);
		}
	}

	/// <summary>
	/// The label refresh and announcement follow the increment, so both show the new level.
	/// </summary>
	public void IncreaseDangerLevel () {
		currentDangerLevel++;
		CombatInfoRenderer.Instance.UpdateThreat();
		WaveAnnouncerManager.Instance.ShowDangerLevelAnnouncement();
	}
	void OnEnemyDestroyed ( GameObject enemy ) {
	}
	void OnBlockDestroyed ( GameObject block ) {
	}

	/// <summary>
	/// Adds the signed change and broadcasts the new total; TotalDamageManager passes its damage
	/// negated, so a damage value of -40 adds 40.
	/// </summary>
	public void AddScore ( int change ) {
		_score += change;
		if(OnUpdateScore != null) OnUpdateScore(_score);
	}

	public void ParentTile(Transform tile){
		tile.SetParent(tilesGroup);
	}	
	public void ParentGlows(Transform glow){
		glow.SetParent(glowsGroup);
	}

	#region Time Control
	/// <summary>
	/// Goes through Instance, so it works only while a CombatManager singleton exists.
	/// </summary>
	public static bool forceRealTime {
		get {
			return Instance._forceRealTime;
		}
		set {
			Instance._forceRealTime = value;
		}
	}
	#endregion Time Control

}
