/*
 * Fills and drives a hero detail panel for one selected hero card. RenderInfo is the entry point:
 * it picks which stat snapshot to show (current, level 1 or max level) from the card's lock,
 * mission and progress state. It then writes that snapshot into every label, icon and button root,
 * and sets up per-stat delta markers that compare against either the next level or the base data.
 * Update fades all delta markers in and out every frame with one shared alpha. The preview
 * buttons, medal claim and delayed refresh all end by calling RenderInfo again, so it must stay
 * safe to run repeatedly on the same card.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.U2D;
using System;
using System.Collections.Generic;
using Google2u;

public class HeroStatsManager : MonoBehaviour {

    //SINGLETON
    private static HeroStatsManager _instance;
    /// <summary>
    /// Alpha that the delta markers are fading toward; flips between 0 and 1 each time the alpha
    /// reaches an end.
    /// </summary>
    private float oscillateTarget = 1.0f;
    /// <summary>
    /// Alpha change per second for the delta marker fade; at 1.0 a full fade from 0 to 1 takes one
    /// second.
    /// </summary>
    public float oscillateSpeed = 1.0f;

    //PRIVATE VARS
    private HeroCard currentHeroCard;
    /// <summary>
    /// Stats for the card's level + 1, fetched by CheckToRenderLevelUpDelta to work out per-stat
    /// increases.
    /// </summary>
    private Character nextLevelData;
    /// <summary>
    /// Stored stats for the card's own name and level, used by CheckToRenderBuffDelta as the
    /// baseline the card's live data is compared against.
    /// </summary>
    private Character normalCharacterData;
    private HeroStatus heroStatus;
    /// <summary>
    /// Header text the power label starts with, captured once in Awake so the Menu non-event branch
    /// can put it back after it is replaced with a Maxed or Damage string.
    /// </summary>
    private string defaultPowerHeaderText;
    /// <summary>
    /// List the shown card belongs to, chosen in RenderInfo from the card's list type; cardIndex is
    /// its position in it.
    /// </summary>
    public List<HeroCard> curList = new List<HeroCard>();

    //PREVIEW MODE
    [Header("Preview Mode")]
    public HeroStatPreview previewMode = HeroStatPreview.Current;

    //SERIALIZED VARS
    [SerializeField] private SpriteAtlas heroStatsAtlas;
    [SerializeField] private SpriteAtlas typesAtlas;
    [SerializeField] private SpriteAtlas rarityAtlas;
    public Button assignButton;

    [Header("Main")]
    public Material grayscaleMat;

    public Image heroCard;
    public Text nameLabel;
    public Text titleLabel;
    public Text levelLabel;
    public Image rarityTag;
    public Text rarityLabel;

    public GameObject epicGlow;
    public GameObject legendaryGlow;

    [Header("Level & Rank")]
    public GameObject levelUpRoot;
    public GameObject rankUpRoot;
    public Image levelBar;
    public Image levelFill;
    private int levelUpCost;
    public Text cardCountLabel;
    public Text levelUpCostLabel;
    public LevelUpButton levelUpButton;
    public RankUpButton rankUpButton;
    public Color levelUpDeltaSkrimColor;
    public Color levelUpDeltaLabelColor;
    public GameObject levelUpArrowFlash;
    public GameObject levelUpBarFlash;

    [Header("Medal Claim")]
    public Button medalClaimButton;
    public GameObject claimButtonRoot;
    public GameObject claimProgressBarRoot;
    public Image claimFill;
    public Text claimCostLabel;
    public Text claimableMedalsLabel;
    public GameObject medalClaimButtonFlash;
    public GameObject medalClaimBarFlash;
    public Image arrowIcon;
    public Image arrowFlashIcon;
    public Sprite arrowSprite;
    public Sprite medalSprite;

    [Header("Tabs")]
    public Button profileTabButton;
    public Button statsTabButton;
    public GameObject profileTabPanel;
    public GameObject statsTabPanel;

    [Header("Type")]
    public Image colorIcon;
    public Text colorLabel;
    public Image raceIcon;
    public Text raceLabel;

    [Header("Stats")]
    public Text hpLabel;
    public Text powerHeaderLabel;
    public Text powerLabel;
    public Text elementalBonusLabel;
    public Outline elementalBonusOutline;
    public Image elementalIcon;
    public Text shotsLabel;
    public Text defenseLabel;
    public Tweener powerTweener;

    [Header("ElementalBonusColor")]
    public Color[] elementalLabelColors;
    public Color[] elementalOutlineColors;
    public Sprite[] elementalIcons;

    [Header("Super")]
    public Image superIcon;
    public Text superNameLabel;
    public Text superDescriptionLabel;
    public Text superPowerLabel;

    public Text abilityNameLabel;
    public Text abilityDescriptionLabel;
    public Text abilityPowerLabel;

    [Header("Elemental")]
    public Text burnPowerLabel;
    public Text acidPowerLabel;
    public Text cryoPowerLabel;
    public Text shockPowerLabel;

    [Header("Resistance")]
    public Text burnResistLabel;
    public Text acidResistLabel;
    public Text cryoResistLabel;
    public Text shockResistLabel;
    public Text stasisResistLabel;
    public Text overloadResistLabel;
    public Text decayResistLabel;
    public Text panicResistLabel;

    [Header("Mission")]
    public Text combatSkillLabel;
    public Text intelSkillLabel;
    public Text supportSkillLabel;
    public Text medicSkillLabel;

    [Header("Level Up Deltas")]
    public LevelUpDeltaRenderer hpLevelUpDelta;
    public LevelUpDeltaRenderer powerLevelUpDelta;
    public LevelUpDeltaRenderer shotsLevelUpDelta;
    public LevelUpDeltaRenderer defenseLevelUpDelta;
    public LevelUpDeltaRenderer superPowerLevelUpDelta;
    public LevelUpDeltaRenderer abilityPowerLevelUpDelta;
    public LevelUpDeltaRenderer burnPowerLevelUpDelta;
    public LevelUpDeltaRenderer acidPowerLevelUpDelta;
    public LevelUpDeltaRenderer cryoPowerLevelUpDelta;
    public LevelUpDeltaRenderer shockPowerLevelUpDelta;
    public LevelUpDeltaRenderer burnResistLevelUpDelta;
    public LevelUpDeltaRenderer acidResistLevelUpDelta;
    public LevelUpDeltaRenderer cryoResistLevelUpDelta;
    public LevelUpDeltaRenderer shockResistLevelUpDelta;
    public LevelUpDeltaRenderer combatSkillLevelUpDelta;
    public LevelUpDeltaRenderer intelSkillLevelUpDelta;
    public LevelUpDeltaRenderer supportSkillLevelUpDelta;
    public LevelUpDeltaRenderer medicSkillLevelUpDelta;
    public LevelUpDeltaRenderer stasisResistLevelUpDelta;
    public LevelUpDeltaRenderer overloadResistLevelUpDelta;
    public LevelUpDeltaRenderer decayResistLevelUpDelta;
    public LevelUpDeltaRenderer panicResistLevelUpDelta;

    public Text assignLabel;

    public HeroStatTab curTab;

    public int cardIndex;

    public PlayerAction PlayerActionOnClose = PlayerAction.None;

    public GameObject assignButtonRoot;

    public GameObject previewButtonRoot;

    public Text levelOneLabel;
    public Text levelMaxLabel;
    public Text curLevelLabel;

    public GameObject miniPreviewRoot;
    public GameObject previewLabelObject;

    //ACCESSOR
    public static HeroStatsManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// The first instance to wake becomes the singleton and records the power header text; any
    /// later one is destroyed, so only the first copy's labels are ever driven.
    /// </summary>
    void Awake()
    {
        if (_instance == null) {
            _instance = this;
            defaultPowerHeaderText = powerHeaderLabel.text;
        } else if (_instance != this) {
            Destroy (this.gameObject);
        }
    }

    /// <summary>
    /// A None action leaves the stored close action unchanged, so an action set by an earlier call
    /// is still reported on close. Outside the Menu scene the game is paused here, and the assign
    /// or back handlers undo that.
    /// </summary>
    public void RenderInfo(HeroCard h, HeroStatTab tab, PlayerAction? ActionOnClose = PlayerAction.None)
    {
        if (ActionOnClose != PlayerAction.None)
            PlayerActionOnClose = ActionOnClose.Value;

        curTab = tab;

        if (SceneManager.GetActiveScene().name != "Menu") {
            PauseManager.Instance.Pause();
        }

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewHeroStatPage);

        // Lock state is read from the stored character record by name, not from the card, and
        // decides the preview mode, the bar style and the buttons below.
        bool unlocked = CharacterDataManager.Instance.IsUnlocked(h.characterData.name);

        currentHeroCard = h;

        Character cData = h.characterData;

        // Card list types other than these three leave curList as it was from the previous render.
        switch (currentHeroCard.cardListType) {
        case CardListType.Team:
            curList = HeroPanelManager.Instance.teamCardList;
            break;

        case CardListType.Collection:
            curList = HeroPanelManager.Instance.heroCardList;
            break;

        case CardListType.Combat:
            curList = CombatHeroCardManager.Instance.heroCards;
            break;
        }

        // List.IndexOf gives -1 when the card is not in the chosen list.
        cardIndex = curList.IndexOf (currentHeroCard);

        //set character data level to preview mode
        if (unlocked) {
            //check scene and update accordingly
            if (SceneManager.GetActiveScene ().name == "Game") {
                //force preview in game
                previewMode = HeroStatPreview.Current;
                miniPreviewRoot.SetActive (false);
            } else {
                miniPreviewRoot.SetActive (!cData.isMaxedProgress);
                curLevelLabel.text = "LVL\n" + cData.level;
            }

        } else {
            //if locked, preview the max level instead of the current one
            if (previewMode == HeroStatPreview.Current) {
                previewMode = HeroStatPreview.Max;
            }
        }

        heroStatus = currentHeroCard.heroStatus;

        // A hero on a mission that has maxed progress always shows Current.
        if (heroStatus == HeroStatus.MISSION) {
            if (cData.isMaxedProgress) {
                previewMode = HeroStatPreview.Current;
            }
        }

        // A maxed hero has nothing further to preview, so Max drops back to Current; Min is still
        // allowed.
        if (cData.isMaxedProgress) {
            if (previewMode == HeroStatPreview.Max) {
                previewMode = HeroStatPreview.Current;
            }
        }

        // cData is replaced by fetched snapshots here, so every check on cData below (maxed
        // progress, quantity, stats) reads the previewed level's data, while
        // currentHeroCard.characterData still holds the real one.
        if (previewMode == HeroStatPreview.Max) {
            cData = CharacterDataManager.Instance.GetCharacterData(h.characterData.name, 999);
        } else if (previewMode == HeroStatPreview.Min) {
            cData = CharacterDataManager.Instance.GetCharacterData(h.characterData.name, 1);
        }


        //initialize widgets
        heroCard.sprite = h.cardImage.sprite;

		// Locked heroes are drawn with the grayscale material; unlocked ones go back to the
		// image's default material so a grayscale left from a previous hero is cleared.
		if (!unlocked) {
			heroCard.material = grayscaleMat;
		} else {
			heroCard.material = heroCard.defaultMaterial;
		}
           

        nameLabel.text = cData.GetEntityDisplayName (EntityType.PUFF).ToUpper ();
        titleLabel.text = cData.GetEntityTitle ();

		// Only an unlocked hero in Current mode uses the card's own label text; previews and
		// locked heroes show "<LEVEL word> level/cap", where the cap is max rank times 20, e.g.
		// level 40 with max rank 3 gives "LEVEL 40/60".
		if (unlocked) {
			if (previewMode == HeroStatPreview.Current)
				levelLabel.text = h.GetLevelLabel (true);
			else
				levelLabel.text = string.Format ("{0} {1}/{2}", UIDB.Instance.GetRow (UIDB.rowIds.Level).GetStringDataByIndex (GameManager.language).ToUpper (), cData.level, cData.GetMaxRank () * 20);
		} else {
			levelLabel.text = string.Format ("{0} {1}/{2}", UIDB.Instance.GetRow (UIDB.rowIds.Level).GetStringDataByIndex (GameManager.language).ToUpper (), cData.level, cData.GetMaxRank () * 20);
		}

        // Both glows are turned off first so a previous epic or legendary hero's glow does not
        // carry over; the rarity switch then turns on at most one.
        epicGlow.SetActive(false);
        legendaryGlow.SetActive (false);



        // Rarity 0 to 3 maps to common, rare, epic and legendary; any other value leaves the
        // rarity label and tag as the last render set them.
        switch (cData.rarity) {

        case 0:
            rarityLabel.text = UIDB.Instance.GetRow (UIDB.rowIds.Common).GetStringDataByIndex (GameManager.language);
            rarityTag.sprite = rarityAtlas.GetSprite("CommonTag");

            break;

        case 1:
                rarityLabel.text = UIDB.Instance.GetRow (UIDB.rowIds.Rare).GetStringDataByIndex (GameManager.language);
            rarityTag.sprite = rarityAtlas.GetSprite("RareTag");

            break;

        case 2:
                rarityLabel.text = UIDB.Instance.GetRow (UIDB.rowIds.Epic).GetStringDataByIndex (GameManager.language);
            rarityTag.sprite = rarityAtlas.GetSprite("EpicTag");
            epicGlow.SetActive (true);

            break;

        case 3:
                rarityLabel.text = UIDB.Instance.GetRow (UIDB.rowIds.Legendary).GetStringDataByIndex (GameManager.language);
            rarityTag.sprite = rarityAtlas.GetSprite("LegendaryTag");
            legendaryGlow.SetActive (true);

            break;
        }

        // The type tile sprite is found by the color type's name plus "Tile", and the race icon by
        // the race name, so atlas sprite names must match those enum names.
        colorIcon.sprite = typesAtlas.GetSprite(cData.colorType.ToString()+"Tile");
        ColorDB.rowIds colorRowId = (ColorDB.rowIds)System.Enum.Parse(typeof(ColorType), cData.colorType.ToString());
        colorLabel.text = ColorDB.Instance.GetRow (colorRowId).GetStringDataByIndex(GameManager.language).ToUpper();

        raceIcon.sprite = typesAtlas.GetSprite(cData.race.ToString());
        raceLabel.text = cData.GetEntityRace ().ToUpper();

		// Three bar styles: an unlocked maxed hero (outside a Max preview) shows medal claim
		// progress with the medal icon, any other unlocked hero shows level progress, and a locked
		// hero shows unlock progress on the unlock bar.
		if (unlocked) {
			if (cData.isMaxedProgress && previewMode != HeroStatPreview.Max) {
				//show medal claim progress bar
				levelBar.sprite = heroStatsAtlas.GetSprite ("LevelBar");
				levelFill.fillAmount = h.GetMedalClaimProgressFillAmount ();

				arrowIcon.sprite = medalSprite;
				arrowFlashIcon.sprite = medalSprite;

			} else {
				//show normal level progress bar
				levelBar.sprite = heroStatsAtlas.GetSprite ("LevelBar");
				levelFill.fillAmount = h.GetLevelProgressFillAmount ();

				arrowIcon.sprite = arrowSprite;
				arrowFlashIcon.sprite = arrowSprite;
			}
		} else {
			levelBar.sprite = heroStatsAtlas.GetSprite ("UnlockBar");
			levelFill.fillAmount = h.GetUnlockProgressFillAmount ();

			arrowIcon.sprite = arrowSprite;
			arrowFlashIcon.sprite = arrowSprite;
		}




		levelUpButton.SetupLevelUpButton (currentHeroCard);
        // The fill is a fraction, so 1 or more means the bar is full; the flash objects are
        // optional and are null-checked before use.
        if (levelFill.fillAmount >= 1) {
            if (levelUpArrowFlash)
                levelUpArrowFlash.SetActive (true);
            if (levelUpBarFlash)
                levelUpBarFlash.SetActive (true);
        }
        else {
            if (levelUpArrowFlash)
                levelUpArrowFlash.SetActive (false);
            if (levelUpBarFlash)
                levelUpBarFlash.SetActive (false);
        }
            
		rankUpButton.SetupRankUpButton (currentHeroCard);
		// In Current mode an unlocked hero shows either the level and rank up roots or the medal
		// claim roots, never both. Preview modes hide all four and show the preview label. Locked
		// heroes keep the level and rank roots visible.
		if (unlocked) {
			if (previewMode == HeroStatPreview.Current) {
				previewLabelObject.SetActive (false);

				levelUpRoot.SetActive (!cData.isMaxedProgress);
				rankUpRoot.SetActive (!cData.isMaxedProgress);

				claimButtonRoot.SetActive (cData.isMaxedProgress);
				claimProgressBarRoot.SetActive (cData.isMaxedProgress);
				claimCostLabel.text = string.Format ("{0}/{1}", cData.quantity, GameSettings.cardsToMedalCost);
				claimableMedalsLabel.text = string.Format ("x{0}", cData.medalsClaimable);
				// Both values are cast to float so the fill is a true fraction, e.g. 15 cards
				// against a cost of 30 gives 0.5.
				claimFill.fillAmount = (float)cData.quantity / (float)GameSettings.cardsToMedalCost;
			} else {
				previewLabelObject.SetActive (true);

				levelUpRoot.SetActive (false);
				rankUpRoot.SetActive (false);

				claimButtonRoot.SetActive (false);
				claimProgressBarRoot.SetActive (false);
			}
		} else {
			previewLabelObject.SetActive (false);

			levelUpRoot.SetActive (true);
			rankUpRoot.SetActive (true);

			claimButtonRoot.SetActive (false);
			claimProgressBarRoot.SetActive (false);
		}

        // Medals can only be claimed from the Menu scene; elsewhere the button is shown but
        // disabled.
        if (SceneManager.GetActiveScene().name == "Menu") {
			medalClaimButton.interactable = true;
		} else {
			medalClaimButton.interactable = false;
		}

		// The claim flash turns on once the card count covers the medal cost, and the bar flash
		// always mirrors it.
		if (cData.quantity >= GameSettings.cardsToMedalCost) {
            medalClaimButtonFlash.SetActive (true);
        } else {
            medalClaimButtonFlash.SetActive (false);
        }

        medalClaimBarFlash.SetActive (medalClaimButtonFlash.activeSelf);

        // A maxed hero counts cards toward the medal cost; a non-maxed one counts toward the
        // quantity needed for the next level. A locked hero copies whatever progress text its card
        // already shows, if the card, label and card's progress label all exist.
        if (unlocked) {
			if (cData.isMaxedProgress){
				cardCountLabel.text = cData.quantity.ToString () + "/" + GameSettings.cardsToMedalCost;
			}else{
				cardCountLabel.text = cData.quantity.ToString () + "/" + CharacterDataUtility.Instance.GetCardQuantityToLevel (cData.level + 1);
			}
		} else {
			if (currentHeroCard && cardCountLabel && currentHeroCard.levelProgressLabel) {
				cardCountLabel.text = currentHeroCard.levelProgressLabel.text;
			}
		}

        hpLabel.text = cData.hp.ToString ();
        shotsLabel.text = cData.shots.ToString ();

        defenseLabel.text = cData.defense.ToString ();

        // Power display depends on the scene. In Menu with an event bonus during event combat
        // setup, power is doubled and clamped to [0, dominanceMaxDamage], e.g. power 40 with a cap
        // of 60 shows 60 with the Maxed header. In Game on an event level the value is shown
        // undoubled and the header is judged against the raw power. Every other case shows plain
        // power and turns the tweener off.
        switch (SceneManager.GetActiveScene().name) {
        case "Menu":
            if (cData.hasEventBonus && HeroPanelManager.Instance.panelMode == HeroPanelMode.EVENT_COMBAT_SETUP) {
                powerLabel.color = Color.cyan;
                powerLabel.text = Mathf.Clamp(cData.power*2, 0, GameSettings.dominanceMaxDamage).ToString();

            powerTweener.enabled = true;

            if (cData.power*2 >= GameSettings.dominanceMaxDamage) {
                    powerHeaderLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Maxed).GetStringDataByIndex(GameManager.language).ToUpper();
            } else {
                    powerHeaderLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Damage).GetStringDataByIndex(GameManager.language).ToUpper();
                }
            } else {
                powerLabel.color = Color.white;
                powerLabel.text = cData.power.ToString();
                powerHeaderLabel.text = defaultPowerHeaderText;
            powerTweener.enabled = false;

            // Turning the tweener off leaves the label at whatever scale it had, so it is set back
            // to unit scale here and in the other non-event branches.
            powerLabel.transform.localScale = Vector3.one;
            }
            break;

		case "Game":
			if (GameManager.Instance.GetCurrentLevelData().levelType == LevelType.Event && cData.hasEventBonus) {
				powerLabel.text = cData.power.ToString ();
				powerTweener.enabled = true;

				if (cData.power >= GameSettings.dominanceMaxDamage) {
                    powerHeaderLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Maxed).GetStringDataByIndex(GameManager.language).ToUpper();
                } else {
                    powerHeaderLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Damage).GetStringDataByIndex(GameManager.language).ToUpper();
                }
			} else {
				powerLabel.text = cData.power.ToString ();
				powerTweener.enabled = false;

				powerLabel.transform.localScale = Vector3.one;
                }
                break;

            default:
                powerLabel.text = cData.power.ToString ();
            powerTweener.enabled = false;

            powerLabel.transform.localScale = Vector3.one;
            break;
        }

        // The bonus badge appears when any of the four elemental powers is above zero; its number
        // is their sum, doubled under the same Menu event condition as power.
        if (cData.burn > 0 || cData.cryo > 0 || cData.shock > 0 || cData.acid > 0) { 
            elementalBonusLabel.gameObject.SetActive (true);
            elementalIcon.gameObject.SetActive (true);

            int eBonus = cData.burn + cData.cryo + cData.shock + cData.acid;
            switch (SceneManager.GetActiveScene().name) {
                case "Menu":
                    if (cData.hasEventBonus && HeroPanelManager.Instance.panelMode == HeroPanelMode.EVENT_COMBAT_SETUP) {
                        eBonus *= 2;
                    }
                    break;
            }

            elementalBonusLabel.text = "+"+eBonus;

            //default values
            int elementalBonus = 0;

            if (cData.burn > 0) {
                elementalBonus = 0;
            } else if (cData.cryo > 0) {
                elementalBonus = 1;
            } else if (cData.shock > 0) {
                elementalBonus = 2;
            } else if (cData.acid > 0) {
                elementalBonus = 3;
            }

            elementalBonusLabel.color = elementalLabelColors[elementalBonus];
            elementalIcon.sprite = elementalIcons[elementalBonus];
        } else {
            elementalBonusLabel.gameObject.SetActive(false);
            elementalIcon.gameObject.SetActive(false);
        }

        superIcon.sprite = cData.GetSuperIcon();
        superNameLabel.text = cData.GetSuperName ().ToUpper ();
        superDescriptionLabel.text = cData.GetSuperDescription();
        superPowerLabel.text = cData.superValue.ToString();

        abilityNameLabel.text = cData.GetAbilityName().ToUpper();
        abilityDescriptionLabel.text = cData.GetAbilityDescription();
        abilityPowerLabel.text = cData.abilityValue.ToString();

        burnPowerLabel.text = cData.burn.ToString();
        cryoPowerLabel.text = cData.cryo.ToString();
        shockPowerLabel.text = cData.shock.ToString();
        acidPowerLabel.text = cData.acid.ToString();

        // Resistances are shown as percentages by appending "%" to the raw number.
        burnResistLabel.text = cData.burnResist.ToString () + "%";
        cryoResistLabel.text = cData.cryoResist.ToString () + "%";
        shockResistLabel.text = cData.shockResist.ToString () + "%";
        acidResistLabel.text = cData.acidResist.ToString () + "%";

        // Each mission skill is shown as its value followed by the rating text that
        // CharacterDataUtility gives for that value, in parentheses.
        combatSkillLabel.text = cData.combat.ToString () +
            string.Format(" ({0})", CharacterDataUtility.Instance.GetRatingOfSkillLevel (cData.combat));
        supportSkillLabel.text = cData.support.ToString () +
            string.Format(" ({0})", CharacterDataUtility.Instance.GetRatingOfSkillLevel (cData.support));
        intelSkillLabel.text = cData.intel.ToString () +
            string.Format(" ({0})", CharacterDataUtility.Instance.GetRatingOfSkillLevel (cData.intel));
        medicSkillLabel.text = cData.medic.ToString () +
            string.Format(" ({0})", CharacterDataUtility.Instance.GetRatingOfSkillLevel (cData.medic));

        stasisResistLabel.text = cData.stasisResist.ToString () + "%";
        panicResistLabel.text = cData.panicResist.ToString () + "%";
        decayResistLabel.text = cData.decayResist.ToString () + "%";
        // The overload resist label is filled from hackResist.
        overloadResistLabel.text = cData.hackResist.ToString () + "%";

        // In Game the delta markers show how far the card's data is from its stored data at the
        // same level; in Menu they show the gain of the next level. Other scenes leave the markers
        // as they were.
        switch (SceneManager.GetActiveScene ().name) {
        case "Game":
            CheckToRenderBuffDelta (h);
            break;

        case "Menu":
            CheckToRenderLevelUpDelta ();
            break;
        }

        // SetTab runs after all data is written so the requested tab becomes the visible one.
        SetTab(curTab);

        // In Menu the button roots are hidden first, then exactly one path below sets them: on a
        // mission, locked, or assignable. Outside Menu both roots stay hidden.
        if (SceneManager.GetActiveScene().name == "Menu") {
            assignButtonRoot.SetActive(false);
            previewButtonRoot.SetActive(false);

            // A hero on a mission gets a disabled assign button labelled On Mission; the early
            // return skips the lock and assign checks.
            if (heroStatus == HeroStatus.MISSION)
            {
                assignButton.interactable = false;
                assignLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.OnMission).GetStringDataByIndex(GameManager.language).ToUpper();
                assignLabel.color = Color.gray;
                assignButtonRoot.SetActive(true);
                previewButtonRoot.SetActive(false);
                return;
            }

            // Locked heroes get the preview buttons (level 1 and max) instead of assign, and the
            // disabled button text depends on whether the hero is released: an open-chest hint if
            // so, a coming-soon label if not.
            if (!CharacterDataManager.Instance.IsUnlocked(h.characterData.name)) {
                assignButtonRoot.SetActive(false);
                previewButtonRoot.SetActive(true);
                levelOneLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Level).GetStringDataByIndex(GameManager.language).ToUpper() + " " + 1;
                levelMaxLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Maxed).GetStringDataByIndex(GameManager.language).ToUpper();
                if (CharacterDataUtility.Instance.isReleased(h.characterData.name))
                {
                    assignButton.interactable = false;
                    assignLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.OpenChestToUnlock).GetStringDataByIndex(GameManager.language).ToUpper();
                    assignLabel.color = Color.gray;
                }
                else
                {
                    assignButton.interactable = false;
                    assignLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.ComingSoon).GetStringDataByIndex(GameManager.language).ToUpper();
                    assignLabel.color = Color.gray;
                }
                return;
            }

            // Only an unlocked hero that is not on a mission, viewed in Menu, reaches the enabled
            // Assign button.
            assignButton.interactable = true;
            assignLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Assign).GetStringDataByIndex(GameManager.language).ToUpper();
            assignLabel.color = Color.white;
            assignButtonRoot.SetActive(true);
            previewButtonRoot.SetActive(false);
        } else {
            assignButtonRoot.SetActive(false);
            previewButtonRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Each marker receives the next level's value minus the current level's, e.g. hp 100 now and
    /// 112 at level + 1 passes 12. It reads currentHeroCard.characterData, not the previewed
    /// snapshot, so it must run after RenderInfo has set currentHeroCard.
    /// </summary>
    public void CheckToRenderLevelUpDelta () {
		nextLevelData = CharacterDataManager.Instance.GetCharacterData (currentHeroCard.characterData.name, currentHeroCard.characterData.level + 1);

        hpLevelUpDelta.Initialize (nextLevelData.hp - currentHeroCard.characterData.hp, currentHeroCard);
        powerLevelUpDelta.Initialize (nextLevelData.power - currentHeroCard.characterData.power, currentHeroCard);
        shotsLevelUpDelta.Initialize (nextLevelData.shots - currentHeroCard.characterData.shots, currentHeroCard);
        defenseLevelUpDelta.Initialize (nextLevelData.defense - currentHeroCard.characterData.defense, currentHeroCard);
        superPowerLevelUpDelta.Initialize (nextLevelData.superValue - currentHeroCard.characterData.superValue, currentHeroCard);
        abilityPowerLevelUpDelta.Initialize (nextLevelData.abilityValue - currentHeroCard.characterData.abilityValue, currentHeroCard);
        burnPowerLevelUpDelta.Initialize (nextLevelData.burn - currentHeroCard.characterData.burn, currentHeroCard);
        cryoPowerLevelUpDelta.Initialize (nextLevelData.cryo - currentHeroCard.characterData.cryo, currentHeroCard);
        shockPowerLevelUpDelta.Initialize (nextLevelData.shock - currentHeroCard.characterData.shock, currentHeroCard);
        acidPowerLevelUpDelta.Initialize (nextLevelData.acid - currentHeroCard.characterData.acid, currentHeroCard);
        burnResistLevelUpDelta.Initialize (nextLevelData.burnResist - currentHeroCard.characterData.burnResist, currentHeroCard);
        cryoResistLevelUpDelta.Initialize (nextLevelData.cryoResist - currentHeroCard.characterData.cryoResist, currentHeroCard);
        shockResistLevelUpDelta.Initialize (nextLevelData.shockResist - currentHeroCard.characterData.shockResist, currentHeroCard);
        acidResistLevelUpDelta.Initialize (nextLevelData.acidResist - currentHeroCard.characterData.acidResist, currentHeroCard);
        combatSkillLevelUpDelta.Initialize (nextLevelData.combat - currentHeroCard.characterData.combat, currentHeroCard);
        intelSkillLevelUpDelta.Initialize (nextLevelData.intel - currentHeroCard.characterData.intel, currentHeroCard);
        supportSkillLevelUpDelta.Initialize (nextLevelData.support - currentHeroCard.characterData.support, currentHeroCard);
        medicSkillLevelUpDelta.Initialize (nextLevelData.medic - currentHeroCard.characterData.medic, currentHeroCard);
        stasisResistLevelUpDelta.Initialize (nextLevelData.stasisResist - currentHeroCard.characterData.stasisResist, currentHeroCard);
        panicResistLevelUpDelta.Initialize (nextLevelData.panicResist - currentHeroCard.characterData.panicResist, currentHeroCard);
        decayResistLevelUpDelta.Initialize (nextLevelData.decayResist - currentHeroCard.characterData.decayResist, currentHeroCard);
        overloadResistLevelUpDelta.Initialize (nextLevelData.hackResist - currentHeroCard.characterData.hackResist, currentHeroCard);
    }

    /// <summary>
    /// Calls DisableRender on every delta marker, covering the same stats that the two Initialize
    /// methods set.
    /// </summary>
    void DisableAllLevelUpDeltas () {
        hpLevelUpDelta.DisableRender ();
        powerLevelUpDelta.DisableRender ();
        shotsLevelUpDelta.DisableRender ();
        defenseLevelUpDelta.DisableRender ();
        superPowerLevelUpDelta.DisableRender ();
        abilityPowerLevelUpDelta.DisableRender ();
        burnPowerLevelUpDelta.DisableRender ();
        cryoPowerLevelUpDelta.DisableRender ();
        shockPowerLevelUpDelta.DisableRender ();
        acidPowerLevelUpDelta.DisableRender ();
        burnResistLevelUpDelta.DisableRender ();
        cryoResistLevelUpDelta.DisableRender ();
        shockResistLevelUpDelta.DisableRender ();
        acidResistLevelUpDelta.DisableRender ();
        combatSkillLevelUpDelta.DisableRender ();
        intelSkillLevelUpDelta.DisableRender ();
        supportSkillLevelUpDelta.DisableRender ();
        medicSkillLevelUpDelta.DisableRender ();
        stasisResistLevelUpDelta.DisableRender ();
        panicResistLevelUpDelta.DisableRender ();
        decayResistLevelUpDelta.DisableRender ();
        overloadResistLevelUpDelta.DisableRender ();
    }

    /// <summary>
    /// Each marker receives the card's data minus the stored data for the same name and level, e.g.
    /// card power 55 against stored 50 passes 5, so equal data passes 0 for every stat.
    /// </summary>
    void CheckToRenderBuffDelta (HeroCard _h) {
        normalCharacterData = CharacterDataManager.Instance.GetCharacterData (_h.characterData.name, _h.characterData.level);

        hpLevelUpDelta.Initialize (_h.characterData.hp - normalCharacterData.hp, currentHeroCard);
        powerLevelUpDelta.Initialize (_h.characterData.power - normalCharacterData.power, currentHeroCard);
        shotsLevelUpDelta.Initialize (_h.characterData.shots - normalCharacterData.shots, currentHeroCard);
        defenseLevelUpDelta.Initialize (_h.characterData.defense - normalCharacterData.defense, currentHeroCard);
        superPowerLevelUpDelta.Initialize (_h.characterData.superValue - normalCharacterData.superValue, currentHeroCard);
        abilityPowerLevelUpDelta.Initialize (_h.characterData.abilityValue - normalCharacterData.abilityValue, currentHeroCard);
        burnPowerLevelUpDelta.Initialize (_h.characterData.burn - normalCharacterData.burn, currentHeroCard);
        cryoPowerLevelUpDelta.Initialize (_h.characterData.cryo - normalCharacterData.cryo, currentHeroCard);
        shockPowerLevelUpDelta.Initialize (_h.characterData.shock - normalCharacterData.shock, currentHeroCard);
        acidPowerLevelUpDelta.Initialize (_h.characterData.acid - normalCharacterData.acid, currentHeroCard);
        burnResistLevelUpDelta.Initialize (_h.characterData.burnResist - normalCharacterData.burnResist, currentHeroCard);
        cryoResistLevelUpDelta.Initialize (_h.characterData.cryoResist - normalCharacterData.cryoResist, currentHeroCard);
        shockResistLevelUpDelta.Initialize (_h.characterData.shockResist - normalCharacterData.shockResist, currentHeroCard);
        acidResistLevelUpDelta.Initialize (_h.characterData.acidResist - normalCharacterData.acidResist, currentHeroCard);
        combatSkillLevelUpDelta.Initialize (_h.characterData.combat - normalCharacterData.combat, currentHeroCard);
        intelSkillLevelUpDelta.Initialize (_h.characterData.intel - normalCharacterData.intel, currentHeroCard);
        supportSkillLevelUpDelta.Initialize (_h.characterData.support - normalCharacterData.support, currentHeroCard);
        medicSkillLevelUpDelta.Initialize (_h.characterData.medic - normalCharacterData.medic, currentHeroCard);
        stasisResistLevelUpDelta.Initialize (_h.characterData.stasisResist - normalCharacterData.stasisResist, currentHeroCard);
        panicResistLevelUpDelta.Initialize (_h.characterData.panicResist - normalCharacterData.panicResist, currentHeroCard);
        decayResistLevelUpDelta.Initialize (_h.characterData.decayResist - normalCharacterData.decayResist, currentHeroCard);
        overloadResistLevelUpDelta.Initialize (_h.characterData.hackResist - normalCharacterData.hackResist, currentHeroCard);
    }

    /// <summary>
    /// Runs every frame while the component is enabled, so the delta markers keep fading even when
    /// no RenderInfo call happens.
    /// </summary>
    void Update () {
        OscillateLevelUpDeltaVisibility ();
    }

    /// <summary>
    /// Updates LevelUpDelta Skrim (Offscreen Tracker) Visibility Percentage
    /// Numbers are hardcoded here for speed optimizations
    /// </summary>
    void OscillateLevelUpDeltaVisibility () {
        // The target flips only at exactly 1 or 0. MoveTowards never overshoots its target and
        // lands on it exactly, so the alpha bounces between the two ends instead of stalling.
        if (levelUpDeltaSkrimColor.a == 1)
            oscillateTarget = 0;
        else if (levelUpDeltaSkrimColor.a == 0)
            oscillateTarget = 1;

        //oscillate LevelUpDelta Colors
        levelUpDeltaSkrimColor.a = Mathf.MoveTowards (levelUpDeltaSkrimColor.a, oscillateTarget, RealTime.deltaTime * oscillateSpeed);
        // The label alpha is copied from the skrim alpha so text and backing fade together, while
        // each keeps its own RGB from the inspector.
        levelUpDeltaLabelColor.a = levelUpDeltaSkrimColor.a;

        //oscillate
        hpLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        powerLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        shotsLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        defenseLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        superPowerLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        abilityPowerLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        burnPowerLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        cryoPowerLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        shockPowerLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        acidPowerLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        burnResistLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        cryoResistLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        shockResistLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        acidResistLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        combatSkillLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        intelSkillLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        supportSkillLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        medicSkillLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        stasisResistLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        panicResistLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        decayResistLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
        overloadResistLevelUpDelta.UpdateRender (levelUpDeltaLabelColor, levelUpDeltaSkrimColor);
    }

    /// <summary>
    /// Only Profile and Stats are handled; any other tab value leaves both panels and buttons as
    /// they were.
    /// </summary>
    private void SetTab(HeroStatTab t)
    {
        switch (t)
        {
            case HeroStatTab.Profile:
                ShowProfileTab();
                break;
            case HeroStatTab.Stats:
                ShowStatsTab();
                break;
        }
    }

    /// <summary>
    /// The button of the visible tab is disabled and the other enabled, so only the hidden tab can
    /// be selected; curTab is updated so Min and Max previews re-render on this tab.
    /// </summary>
    public void ShowProfileTab()
    {
        profileTabPanel.SetActive(true);
        profileTabButton.interactable = false;

        statsTabPanel.SetActive(false);
        statsTabButton.interactable = true;
        curTab = HeroStatTab.Profile;
    }

    public void ShowStatsTab()
    {
        profileTabPanel.SetActive(false);
        profileTabButton.interactable = true;

        statsTabPanel.SetActive(true);
        statsTabButton.interactable = false;
        curTab = HeroStatTab.Stats;
    }

    /// <summary>
    /// Undoes the pause that RenderInfo applies outside Menu before handing the card to the team
    /// assignment menu.
    /// </summary>
    public void OnAssignButtonClick()
    {
        if (SceneManager.GetActiveScene ().name != "Menu") {
            PauseManager.Instance.Unpause();
        }

        HeroPanelManager.Instance.ShowMainTeamAssignmentMenu(currentHeroCard);
    }

    /// <summary>
    /// Outside Menu closing only unpauses. In Menu, a close action stored by RenderInfo is reported
    /// to the action tracker, and the stored value is kept afterwards.
    /// </summary>
    public void OnBackButtonClick()
    {
        if (SceneManager.GetActiveScene().name != "Menu") {
            PauseManager.Instance.Unpause();
        } else {
            if (PlayerActionOnClose != PlayerAction.None) {
                Debug.Log ("Closing Stats. Showing " + PlayerActionOnClose);
                PlayerActionTracker.Instance.ReportAction (PlayerActionOnClose);
            }
        }
    }

    /// <summary>
    /// Works on the card's real character data, not the previewed snapshot. When the count covers
    /// the cost, medalsClaimable medals are granted and shown, consumableQuantityForMedals cards
    /// are subtracted, and the new count is saved as an unlocked entity. With too few cards only an
    /// error sound and a prompt are shown, and nothing changes.
    /// </summary>
    public void ClaimMedals()
    {
        if (currentHeroCard.characterData.quantity >= GameSettings.cardsToMedalCost)
        {
            AudioManager.Instance.Play("event:/UI/Confirm", 0);
            List<Reward> reward = new List<Reward>();
            reward.Add(new Reward(Loot.Medal, currentHeroCard.characterData.medalsClaimable, false));
            RewardManager.Instance.InitializeAndSaveRewards(reward, Rarity.EPIC, false);
            RewardManager.Instance.ShowRewardMenu(true, false, false);

            // The subtraction uses consumableQuantityForMedals, which can differ from the
            // cardsToMedalCost used in the check, e.g. 45 cards with cost 30 and a consumed amount
            // of 30 leave 15.
            currentHeroCard.characterData.quantity -= currentHeroCard.characterData.consumableQuantityForMedals;
            Entity newEntity = new Entity()
            {
                name = currentHeroCard.characterData.name,
                level = currentHeroCard.characterData.level,
                quantity = currentHeroCard.characterData.quantity,
                unlocked = true
            };
            CharacterDataManager.Instance.SaveEntityData(newEntity);

            // Invoke finds the method by name string, so renaming RefreshCharacterData without
            // changing this string stops the refresh with no compile error. The half-second delay
            // lets the reward menu open before the panels are rebuilt.
            Invoke("RefreshCharacterData", 0.5f);

        }
        else
        {
            AudioManager.Instance.Play("event:/UI/Error", 0);

            GenericPromptData promptData =
                        new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
							PromptsDB.Instance.GetRow(PromptsDB.rowIds.InsufficientCardToMedal).GetStringDataByIndex(GameManager.language), 
							null,
                        PopUpColor.TEAL, currentHeroCard.cardImage.sprite, ButtonOption.SINGLE);
            
            GenericPromptManager.Instance.ShowGenericPromptMenu(promptData);
        }

    }

    /// <summary>
    /// Rebuilds only the changed team and collection entries, redraws this panel on the Profile tab
    /// with the new count, and then refreshes the tech panel.
    /// </summary>
    void RefreshCharacterData()
    {
        HeroPanelManager.Instance.RefreshTeam(RefreshMode.DIFFERENCE_ONLY);
        HeroPanelManager.Instance.RefreshCollection(RefreshMode.DIFFERENCE_ONLY);
		RenderInfo(currentHeroCard, HeroStatTab.Profile);
        TechPanelManager.Instance.RefreshTechPanelManager();
    }

    /// <summary>
    /// Returns to the real level and always switches to the Profile tab, unlike the Min and Max
    /// previews, which keep the current tab.
    /// </summary>
    public void ShowCurLevelPreview () {
        previewMode = HeroStatPreview.Current;
		RenderInfo (currentHeroCard, HeroStatTab.Profile);
    }

    /// <summary>
    /// Sets the mode before calling RenderInfo, which loads the level 1 snapshot unless its own
    /// rules override Min.
    /// </summary>
    public void ShowMinLevelPreview()
    {
        previewMode = HeroStatPreview.Min;
        RenderInfo (currentHeroCard, curTab);
    }

    /// <summary>
    /// Sets the mode before calling RenderInfo, which loads the level 999 snapshot, or drops back
    /// to Current for a maxed hero.
    /// </summary>
    public void ShowMaxLevelPreview()
    {
        previewMode = HeroStatPreview.Max;
        RenderInfo (currentHeroCard, curTab);
    }
}
