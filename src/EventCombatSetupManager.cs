/*
 * Drives the setup screen shown before an event combat. InitializeCombatSetup stores the chosen
 * LevelData, swaps the event menu for this one, shows the current color and race bonuses and the
 * stamina cost, and moves the hero panel into heroRoot. While enabled it listens to player actions
 * to hide or restore the header, navigation and rule panel around the hero assign page. For
 * DominationEndless levels the event's LevelRule becomes a banned color or race, and any team hero
 * matching it disables play. LoadLevel spends stamina and hands the level to GameManager;
 * CloseEventCombatSetupMenu undoes the panel move and returns to the menu for the level's play
 * type.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using Google2u;

public class EventCombatSetupManager : MonoBehaviour
{
    [Header("Setup")]
    [SerializeField] private Transform heroRoot;
    [SerializeField] private Text levelStaminaCostLabel;
    
    [SerializeField] private Image colorBonusIcon;
    [SerializeField] private Image raceBonusIcon;
    [SerializeField] private Image colorBonusIconFlash;
    [SerializeField] private Image raceBonusIconFlash;

    [SerializeField] private Text colorBonusLabel;
    [SerializeField] private Text raceBonusLabel;

    [SerializeField] private SpriteAtlas typesAtlas;
    [SerializeField] private GameObject staminaRoot;
    [SerializeField] private GameObject dominationRuleRoot;
    [SerializeField] private Text dominationRuleLabel;   

    [SerializeField] private  Button playButton;
    [SerializeField] private Text playButtonText;

    public LevelData currentLevelData {get;private set;}

    [Header("Relayout")]
    [SerializeField] private GameObject navigationRoot;
    [SerializeField] private GameObject headerRoot;

    private static EventCombatSetupManager _instance;

    public static EventCombatSetupManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// The first instance to wake becomes _instance; any later copy destroys its own GameObject, so
    /// only one setup manager is kept.
    /// </summary>
    void Awake()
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

    /// <summary>
    /// Relayout is subscribed only while this component is enabled, and OnDisable removes the same
    /// handler, so re-enabling never adds a second subscription.
    /// </summary>
    void OnEnable()
    {
        PlayerActionTracker.OnPlayerAction += Relayout;
    }

    void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= Relayout;
    }
    
    /// <summary>
    /// Entry point for the screen; it must run before LoadLevel or CloseEventCombatSetupMenu, which
    /// both read currentLevelData.
    /// </summary>
    public void InitializeCombatSetup(LevelData _levelData)
    {
        currentLevelData = _levelData;
        // Hide Event Menu
        MenuEventManager.Instance.HideMenu("EventMenu", false);
        // Get and setup current paradigm
        colorBonusIcon.sprite = typesAtlas.GetSprite(GameParadigmManager.colorBonus.ToString()+"Tile");
        colorBonusIconFlash.sprite = colorBonusIcon.sprite;
        // Enum.Parse yields a boxed ColorType that is unboxed straight to ColorDB.rowIds, so the
        // row chosen is the one with the same numeric value; the two enums must stay in matching
        // order.
        ColorDB.rowIds colorBonusIndex = (ColorDB.rowIds)(System.Enum.Parse(typeof(ColorType), GameParadigmManager.colorBonus.ToString()));
        colorBonusLabel.text = ColorDB.Instance.GetRow(colorBonusIndex).GetStringDataByIndex(GameManager.language).ToUpper();
        raceBonusIcon.sprite = typesAtlas.GetSprite(GameParadigmManager.raceBonus.ToString());
        raceBonusIconFlash.sprite = raceBonusIcon.sprite;
        // raceBonus is already a RaceDB row id, so the row is read without conversion.
        raceBonusLabel.text = RaceDB.Instance.GetRow(GameParadigmManager.raceBonus).GetStringDataByIndex(GameManager.language).ToUpper();
        // The level's stamina cost
        levelStaminaCostLabel.text = string.Format("x{0}",currentLevelData.staminaCost);
        // A cost of 3 shows "x3"; a cost of 0 or less hides the whole stamina widget.
        staminaRoot.SetActive(currentLevelData.staminaCost > 0);
        // Reparent and moves hero panel on bottom
        StartCoroutine(HeroPanelManager.Instance.ReparentMenuRoutine(heroRoot,SortMode.LEVEL,InteractMode.EXAMINE,true,true,true,false,HeroPanelMode.EVENT_COMBAT_SETUP));
        // StartCoroutine runs the reparent only up to its first yield before returning, so these
        // steps run in the same frame. SetDominationRule must come before RefreshPlayButtonState
        // because the latter copies dominationRuleLabel's text onto a disabled play button.
        SetDominationRule();
        RefreshPlayButtonState();
        MenuEventManager.Instance.ShowMenu("EventCombatSetupMenu");
    }

    private void SetDominationRule()
    {
        // Only DominationEndless levels show a rule; a null level or any other play type just
        // hides the rule panel.
        if ( currentLevelData != null && currentLevelData.gamePlayType == GamePlayType.DominationEndless)
        {
            Debug.Log("Dominance Rule : " + DominationEventManager.Instance.eventData.dominationRule);
            LevelRule dominationRule = DominationEventManager.Instance.eventData.dominationRule;
            string ruleRowString = dominationRule.ToString();
            // The LevelRule is matched by name to a UIDB row, e.g. NoRed to UIDB.rowIds.NoRed;
            // Enum.Parse throws ArgumentException if UIDB has no row of that name.
            UIDB.rowIds ruleRowIndex = (UIDB.rowIds)System.Enum.Parse(typeof(UIDB.rowIds), ruleRowString);
            dominationRuleLabel.text = UIDB.Instance.GetRow(ruleRowIndex).GetStringDataByIndex(GameManager.language);
            dominationRuleRoot.SetActive(true);
        }
        else
        {
            dominationRuleRoot.SetActive(false);
        }
    }

    private void HideDominationRule()
    {
        dominationRuleRoot.SetActive(false);
    }    

    /// <summary>
    /// Handler for PlayerActionTracker.OnPlayerAction; actions other than the three below are
    /// ignored.
    /// </summary>
    public void Relayout(PlayerAction action ,params string[] param)
    {
        switch(action)
        {
            case PlayerAction.OnViewHeroAssignPage:
                headerRoot.SetActive(false);
                navigationRoot.SetActive(false);
                HideDominationRule();
                break;
            // On return from the assign page the team may have changed, so bonuses, the domination
            // lock, the rule and the play button are all rechecked.
            case PlayerAction.OnDismissAssignHeroPage:
                headerRoot.SetActive(true);
                navigationRoot.SetActive(true);
                HeroPanelManager.Instance.CheckBonuses();
                HeroPanelManager.Instance.CheckDominationLock();
                SetDominationRule();
                RefreshPlayButtonState();
                break;   
            // Re-entering the setup view refreshes the rule and button without touching header or
            // navigation.
            case PlayerAction.OnViewEventCombatSetup:
                SetDominationRule();
                RefreshPlayButtonState();
            break;
        }
    }

    /// <summary>
    /// For DominationEndless levels the button stays enabled only if no team hero has the banned
    /// race or color; for any other level, or a null level, it is enabled with the localized Play
    /// text.
    /// </summary>
    private void RefreshPlayButtonState()
    {
        // If the level being setup is a domination level, enable or disable the play button
        // depending if there is a conflicting color of hero in the party
        if (currentLevelData != null && currentLevelData.gamePlayType == GamePlayType.DominationEndless)
        {
            bool enableButton = true;
            LevelRule rule = DominationEventManager.Instance.eventData.dominationRule;
            // Check ban by color and race
            ColorType colorBan = GetColorBan(rule);
            Google2u.RaceDB.rowIds raceBan = GetRaceBan(rule);
            foreach(HeroCard card in HeroPanelManager.Instance.teamCardList)
            {
                // disable play buttom if found a banned race
                if (card.characterData.race == raceBan && raceBan != RaceDB.rowIds.Block) enableButton = false;
                // disable play buttom if found a banned color
                if (card.characterData.colorType == colorBan && colorBan != ColorType.None) enableButton = false;
            }
            playButton.interactable = enableButton;
            if (!enableButton)
            {
                // A blocked button shows the rule text instead of Play, which relies on
                // SetDominationRule having filled dominationRuleLabel first.
                playButtonText.text = dominationRuleLabel.text;
            }
            else
            {
                playButtonText.text = UIDB.Instance.GetRow(UIDB.rowIds.Play).GetStringDataByIndex(GameManager.language);
            }
        }
        else
        {
            playButton.interactable = true;
            playButtonText.text = UIDB.Instance.GetRow(UIDB.rowIds.Play).GetStringDataByIndex(GameManager.language);
        }
    
    }

    /// <summary>
    /// Maps the five color rules to the color they ban; any other rule, race rules included,
    /// returns ColorType.None.
    /// </summary>
    public ColorType GetColorBan(LevelRule r)
    {
        ColorType ct = ColorType.None;
            switch(r)
            {
                 case LevelRule.NoRed :
              		ct = ColorType.Red;
              	break;
                case LevelRule.NoGreen :
              		ct = ColorType.Green;
                break;
                case LevelRule.NoBlue :
              		ct = ColorType.Blue;
             	break;
                case LevelRule.NoPurple :
              		ct = ColorType.Purple;
                break;
                case LevelRule.NoYellow:
              		ct = ColorType.Yellow;
                break;
                default :
              		ct = ColorType.None;
                break;
            }
            return ct;
    }

    /// <summary>
    /// Maps the four race rules to the race they ban; any other rule returns RaceDB.rowIds.Block,
    /// which RefreshPlayButtonState treats as no ban.
    /// </summary>
    public Google2u.RaceDB.rowIds GetRaceBan(LevelRule r)
    {
        Google2u.RaceDB.rowIds rid = RaceDB.rowIds.Block;
            switch(r)
            {
                 case LevelRule.NoPuff :
              		rid = RaceDB.rowIds.Puff;
              	break;
                case LevelRule.NoAnimal:
              		rid = RaceDB.rowIds.Animal;
                break;
                case LevelRule.NoOddity :
              		rid = RaceDB.rowIds.Oddity;
             	break;
                case LevelRule.NoRobot :
              		rid = RaceDB.rowIds.Robot;
                break;
                default :
              		rid = RaceDB.rowIds.Block;
                break;
            }
        return rid;
    }

    /// <summary>
    /// Does nothing if UseStamina returns false. On success it reports deployment with the first
    /// three entries of the active party0, which must hold at least three, and stores the level in
    /// GameManager before the transition to the "Game" scene starts.
    /// </summary>
    public void LoadLevel()
    {
        // Check stamina
        if (StaminaManager.Instance.UseStamina(currentLevelData.staminaCost,true))
        {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnDeployForCombat, PartyDataManager.Instance.GetActivePartyData().party0[0], PartyDataManager.Instance.GetActivePartyData().party0[1], PartyDataManager.Instance.GetActivePartyData().party0[2]);
            GameManager.Instance.SetLevelData(currentLevelData);
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnTransitionToCombatScene, null);
            TransitionManager.Instance.TransitionOut("Game");
        }
    }

    /// <summary>
    /// Hides the bonuses and domination lock that the Check calls show, then calls ResetParent on
    /// the panel moved by InitializeCombatSetup.
    /// </summary>
    public void ResetHeroPanel()
    {
        HeroPanelManager.Instance.HideBonuses();
        HeroPanelManager.Instance.HideDominationLock();
        HeroPanelManager.Instance.ResetParent();
    }

    /// <summary>
    /// Needs currentLevelData set. Cascade and Random both return to EventMenu, DominationEndless
    /// opens the leaderboard, MobBossEndless renders the mob boss menu, and any other type only
    /// logs, with the setup menu already hidden.
    /// </summary>
    public void CloseEventCombatSetupMenu()
    {
        ResetHeroPanel();
        MenuEventManager.Instance.HideMenu("EventCombatSetupMenu", false);
        switch(currentLevelData.gamePlayType)
        {
            case GamePlayType.Cascade :
            // Show Cascade Event Menu
             MenuEventManager.Instance.ShowMenu("EventMenu");
            break;
            case GamePlayType.Random :
            // Show Random Event Menu
             MenuEventManager.Instance.ShowMenu("EventMenu");
            break;
            case GamePlayType.DominationEndless :
            // Show Domination Leaderboard
            LeaderboardManager.Instance.ShowLeaderboard();
            break;
            case GamePlayType.MobBossEndless :
            // Show Mob Boss Event
            MobBossMenu.Instance.RenderMobBossMenu(false);
            break;
            default:
            Debug.Log("<color=yellow>UNDEFINED CASE</color>");
            break;
        }  
    }
    
}
