/*
 * Drives one hero card in the hero panels. SetCharacterData stores a Character and SetOwnership
 * stores the owned flag; SetCardDisplay then builds every visual from those two, so it must run
 * after them. A tap goes through Interact, which uses HeroPanelManager's interactMode to examine,
 * assign to a mission or remove from the party. In the Menu scene, opening options is broadcast
 * through PlayerActionTracker with this GameObject's name, so each enabled card opens or closes
 * its own panel. CompareTo orders cards by HeroPanelManager's current sort mode.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.U2D;
using Google2u;

/// <summary>
/// Comparable so a list of cards can be sorted; CompareTo returns a negative value when this card
/// should come before the other.
/// </summary>
public class HeroCard : MonoBehaviour, IComparable<HeroCard>{

	public GameObject mainRoot;
	public GameObject nullRoot;
	public SpriteAtlas heroPageAtlas;
	public Image cardImage;
	public Material grayscaleMat;
	public Text quantityLabel;
	public Text levelLabel;
	public Image barImage;
	public Image levelProgressFill;
	public Text levelProgressLabel;
	public GameObject levelProgressBar;

	public GameObject[] stars;
	public GameObject[] activeStars;
	public GameObject[] rarityCards;
	public GameObject[] colors;
	public GameObject glow;

	public GameObject expeditionStats;
	public Text[] expeditionStatsLabel;
	public GameObject[] statusLabels;
	public GameObject dominationLock;

	public Mask cardMask;
	public GameObject dim;
	public GameObject selectedIcon;

	public Color unownedColor;

	public MenuButton menuButton;

	public Image bonusEffect;

	public GameObject levelUpArrowFlash;
	public GameObject levelUpArrowPanel;

	public Image arrowIcon;
	public Image arrowFlashIcon;
	public Sprite arrowSprite;
	public Sprite medalSprite;

	public GameObject levelUpBarFlash;

	public GameObject unlockButton;
	public GameObject unlockButtonFlash;
	public GameObject teaserPanel;
	public GameObject optionsPanel;

	public Button statButton;
	public GameObject assignButton;

	public CardListType cardListType;

	[HideInInspector]
	public HeroStatus heroStatus;

	/// <summary>
	/// Starts false, so a card shows as unowned until SetOwnership(true) runs.
	/// </summary>
	private bool owned = false;

	public Character characterData;

	/// <summary>
	/// Subscribing only while enabled means inactive cards neither react to nor hold on to the
	/// shared broadcast.
	/// </summary>
	void OnEnable () {
		PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
	}
		
	void OnDisable () {
		PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
	}

	/// <summary>
	/// param[0] carries the GameObject name of the card that asked for options, so cards need
	/// distinct names. Any other action except OnViewPartyMenu closes an options panel that is
	/// open.
	/// </summary>
	void HandlePlayerAction (PlayerAction action, string[] param)
	{
		if (action == PlayerAction.OnToggleHeroOptions) {
			if (optionsPanel != null) {
				if (param [0] == gameObject.name) {
					ShowHeroOptions ();
				} else {
					HideHeroOptions ();
				}
			}
		} else if (optionsPanel != null && action != PlayerAction.OnViewPartyMenu) {
			if (optionsPanel.activeInHierarchy)
				HideHeroOptions ();
		}
	}

	/// <summary>
	/// Turns the card into an empty slot by writing into the existing characterData, which must
	/// already be set. For index 1 the name becomes "EMPTYSLOT1", the marker that RemoveCard,
	/// ExamineCard and HideHeroOptions test for.
	/// </summary>
	public void SetNull(int index){
		if (mainRoot != null) {
			mainRoot.SetActive (false);
		}
		if (nullRoot != null) {
			nullRoot.SetActive (true);
		}
		characterData.name = string.Format ("EMPTYSLOT{0}", index);
		characterData.colorType = ColorType.None;
		characterData.race = Google2u.RaceDB.rowIds.Block;

		if (levelUpArrowFlash)
			levelUpArrowFlash.SetActive (false);
		if (levelUpArrowPanel)
			levelUpArrowPanel.SetActive (false);

		if (unlockButton)
			unlockButton.SetActive (false);
	}

	/// <summary>
	/// The display name, title and race are cached on the Character object itself, so later prompts
	/// can read displayName without recomputing it.
	/// </summary>
	public void SetCharacterData(Character _characterData){
		if (mainRoot != null) {
			mainRoot.SetActive (true);
		}
		if (nullRoot != null) {
			nullRoot.SetActive (false);
		}
		characterData = _characterData;
		characterData.displayName = characterData.GetEntityDisplayName(EntityType.PUFF);
		characterData.displayTitle = characterData.GetEntityTitle ();
		characterData.displayRace = characterData.GetEntityRace ();


	}

	/// <summary>
	/// Passing true does not undo the dim here; the SetDim call at the end of SetCardDisplay does
	/// that in EXAMINE mode.
	/// </summary>
	public void SetOwnership(bool own){
		owned = own;

		if (!owned) {
			SetDim ();
		}
	}

	public void SetCardListType(CardListType t) {
		cardListType = t;
	}
		
	/// <summary>
	/// Rebuilds every visual from characterData and owned. When _showStatus is true it also
	/// recomputes heroStatus, which SetDim, ShowHeroOptions and the status labels rely on.
	/// </summary>
	public void SetCardDisplay(bool _showStatus){
		cardImage.sprite = characterData.GetCard ();

		if (bonusEffect) {
			bonusEffect.sprite = cardImage.sprite;
		}

		if (owned) {
			cardImage.color = Color.white;
			cardImage.material = cardImage.defaultMaterial;
		} else {
			cardImage.color = unownedColor;
			cardImage.material = grayscaleMat;
		}

		if (quantityLabel){
			if (owned) {
				quantityLabel.text = characterData.quantity.ToString ();
			} else {
				quantityLabel.text = "0";
			}
		}

		if (levelLabel) {
			if (owned) {
				levelLabel.text = GetLevelLabel (false);
			} else {
				levelLabel.text = characterData.GetEntityDisplayName(EntityType.PUFF);
			}
		}

		// colors is indexed by colorType minus one, so enum value 1 selects colors[0]. All entries
		// are hidden first so only one stays on.
		if (colors.Length > 0) {
			for (int i = 0; i < colors.Length; i++) {
				colors [i].SetActive (false);

			}

			colors [(int)characterData.colorType - 1].SetActive (true);
		}

		// Owned heroes fill toward the next level, or toward a medal claim once isMaxedProgress is
		// set. Both use the same bar sprite.
		if (owned && levelProgressFill != null) {
			if (!characterData.isMaxedProgress) {
				levelProgressFill.fillAmount = GetLevelProgressFillAmount ();
				barImage.sprite = heroPageAtlas.GetSprite ("LevelBar");
			} else {
				levelProgressFill.fillAmount = GetMedalClaimProgressFillAmount ();
				barImage.sprite = heroPageAtlas.GetSprite ("LevelBar");
			}

			// The fill is clamped to at most 1, so this means the quantity has reached the
			// requirement. For example, 12 cards against 10 gives 1.2, which clamps to 1 and
			// lights the flashes. The icon is a medal when maxed and an arrow otherwise.
			if (levelProgressFill.fillAmount >= 1f) {
				if (levelUpArrowFlash)
					levelUpArrowFlash.SetActive (true);

				if (levelUpBarFlash)
					levelUpBarFlash.SetActive (true);

				if (characterData.isMaxedProgress) {
					arrowIcon.sprite = medalSprite;
					arrowFlashIcon.sprite = medalSprite;
				} else {
					arrowIcon.sprite = arrowSprite;
					arrowFlashIcon.sprite = arrowSprite;
				}
			} else {
				if (levelUpArrowFlash)
					levelUpArrowFlash.SetActive (false);

				if (levelUpBarFlash)
					levelUpBarFlash.SetActive (false);
			}

			unlockButtonFlash.SetActive (false);

		} else if (!owned  && levelProgressFill != null) {
			levelProgressFill.fillAmount = GetUnlockProgressFillAmount ();
			if (levelProgressFill.fillAmount >= 1f) {
				levelUpBarFlash.SetActive (true);
				unlockButtonFlash.SetActive (true);
			} else {
				levelUpBarFlash.SetActive (false);
				unlockButtonFlash.SetActive (false);
			}
			barImage.sprite = heroPageAtlas.GetSprite ("UnlockBar");
			levelUpArrowFlash.SetActive (false);
		}

		// Shows "quantity/required", for example "7/10". The requirement is chosen the same way as
		// the bar above, so label and fill agree.
		if (levelProgressLabel) {
			int cardsRequired = 0;

			if (owned) {
				if (characterData.isMaxedProgress) {
					cardsRequired = GameSettings.cardsToMedalCost;
				} else {
					cardsRequired = CharacterDataUtility.Instance.GetCardQuantityToLevel(characterData.level+1);
				}
			} else {
				cardsRequired = CharacterDataUtility.Instance.GetCardQuantityToUnlock(characterData.name);
			}

			levelProgressLabel.text = string.Format ("{0}/{1}", characterData.quantity, cardsRequired );			
		}

		// Released heroes show the unlock button only while unowned; unreleased heroes show the
		// teaser instead.
		if (CharacterDataUtility.Instance.isReleased (characterData.name)) {
			if (unlockButton) {
				unlockButton.SetActive (!owned);
			}
			if (teaserPanel) {
				teaserPanel.SetActive (false);
			}
		} else {
			if (unlockButton) {
				unlockButton.SetActive (false);
			}
			if (teaserPanel) {
				teaserPanel.SetActive (true);
			}
		}
			
		SetRank (activeStars, stars);

		// rarityCards is indexed directly by the rarity value, with one frame shown.
		if (rarityCards.Length > 0) {
			for (int i = 0; i < rarityCards.Length; i++) {
				rarityCards [i].SetActive (false);
			}

			rarityCards [characterData.rarity].SetActive (true);
		}

		// The four labels are filled in the fixed order combat, intel, support, medic, so the
		// array needs at least four entries.
		if (expeditionStatsLabel.Length > 0) {
			expeditionStatsLabel [0].text = CharacterDataUtility.Instance.GetRatingOfSkillLevel (characterData.combat);
			expeditionStatsLabel [1].text = CharacterDataUtility.Instance.GetRatingOfSkillLevel (characterData.intel);
			expeditionStatsLabel [2].text = CharacterDataUtility.Instance.GetRatingOfSkillLevel (characterData.support);
			expeditionStatsLabel [3].text = CharacterDataUtility.Instance.GetRatingOfSkillLevel (characterData.medic);
		}

		// Every status label is cleared first; with _showStatus on, exactly one is turned back on
		// below.
		for (int i = 0; i < statusLabels.Length; i++) {
			if (statusLabels [i] != null) {
				statusLabels [i].SetActive (false);
			}
		}

		if (cardMask) {
			cardMask.enabled = _showStatus;
		}

		if (_showStatus) {

			// TEAM wins over MISSION: the mission list is only scanned when the hero is not in the
			// current party. If _showStatus is false, heroStatus keeps its previous value.
			List<string> party0 = PartyDataManager.Instance.GetActivePartyData().GetCurrentPartyList();
			List<ActiveMissionHeroData> heroMissions = PartyDataManager.Instance.GetActivePartyData().heroesInMissionsList;
			heroStatus = HeroStatus.FREE;

			if (party0.Contains (characterData.name)) {
				heroStatus = HeroStatus.TEAM;
			} else if (heroMissions.Count > 0) {
				for (int i=0; i<heroMissions.Count; i++) {
					if (heroMissions [i].name == characterData.name) {
						heroStatus = HeroStatus.MISSION;
					}
				}
			}

			// statusLabels is indexed by the HeroStatus integer value, so its order must follow
			// the enum.
			int statusLabelIndex = (int)heroStatus;

			if (statusLabels [statusLabelIndex] != null) {
				statusLabels [statusLabelIndex].SetActive (true);
			}
		}

		SetDim ();
	}

	/// <summary>
	/// Uses the localized level word, upper-cased, for the language stored in PlayerPrefs. With
	/// withCap, "/cap" is appended, where cap = 20 + rank*20. For rank 2 and level 35 that gives
	/// the word, then "35/60". Unowned cards return "-".
	/// </summary>
	public string GetLevelLabel (bool withCap) {
		if (owned) {
			if (withCap) {
				return string.Format (UIDB.Instance.GetRow(UIDB.rowIds.Level).GetStringDataByIndex(PlayerPrefs.GetInt("Language")).ToUpper()+" "+characterData.level.ToString()+ "/{0}", 20+(characterData.GetRank()*20));
			} else {
				return UIDB.Instance.GetRow(UIDB.rowIds.Level).GetStringDataByIndex(PlayerPrefs.GetInt("Language")).ToUpper()+" "+characterData.level.ToString();
			}

		} else {
			return "-";
		}
	}

	/// <summary>
	/// Fill is quantity divided by the cards needed for level + 1, clamped to 0..1. For example, 5
	/// of 20 gives 0.25. A requirement of 0 returns 0 instead of dividing.
	/// </summary>
	public float GetLevelProgressFillAmount() {
		if (owned) {
			float currentCards = characterData.quantity;
			float cardsRequired = CharacterDataUtility.Instance.GetCardQuantityToLevel (characterData.level + 1);

			if (cardsRequired == 0) {
				return 0;
			}

			return Mathf.Clamp01 (currentCards / cardsRequired);
		}

		return 0f;
	}

	/// <summary>
	/// Same ratio as the level fill, but measured against the fixed medal cost from GameSettings.
	/// </summary>
	public float GetMedalClaimProgressFillAmount() {
		if (owned) {
			float currentCards = characterData.quantity;
			float cardsRequired = GameSettings.cardsToMedalCost;

			if (cardsRequired == 0) {
				return 0;
			}

			return Mathf.Clamp01 (currentCards / cardsRequired);
		}

		return 0f;
	}

	/// <summary>
	/// Unlike the two methods above, this ignores ownership, because it only serves unowned cards.
	/// </summary>
	public float GetUnlockProgressFillAmount() {
		float currentCards = characterData.quantity;
		float cardsRequired = CharacterDataUtility.Instance.GetCardQuantityToUnlock (characterData.name);

		if (cardsRequired == 0) {
			return 0;
		}

		return Mathf.Clamp01 (currentCards / cardsRequired);
	}

	/// <summary>
	/// For owned heroes, active star i shows when i &lt;= rank and slot star i shows when i &lt;=
	/// max rank. So rank 1 with max rank 3 lights stars 0–1 within slots 0–3, and rank 0 still
	/// lights one star. _stars must be at least as long as _activeStars. Unowned cards hide only
	/// the slot stars.
	/// </summary>
	public void SetRank(GameObject[] _activeStars, GameObject[] _stars){

		if (_activeStars.Length > 0) {
			int maxRank = characterData.GetMaxRank ();

			for (int i = 0; i < _activeStars.Length; i++) {

				if (owned) {

					if (i <= characterData.GetRank ()) {
						_activeStars [i].SetActive (true);
					} else {
						_activeStars [i].SetActive (false);
					}

					if (i <= maxRank) {
						_stars [i].SetActive (true);
					} else {
						_stars [i].SetActive (false);
					}
				} else {

					_stars [i].SetActive (false);

				}
			}
		}
	}

	/// <summary>
	/// A null other sorts after this card. In every mode except QUANTITY, an unowned card goes
	/// after an owned one before any value is compared.
	/// </summary>
	public int CompareTo(HeroCard other){
		if (other == null) {
			return -1;
		}

		if (HeroPanelManager.Instance.sortMode != SortMode.QUANTITY) {
			if (!owned && other.owned) {
				return 1;
			}
		}

		switch (HeroPanelManager.Instance.sortMode){
			// Higher values go first, but a difference only counts when the card holding the
			// higher value is owned. Ties, and differences in favour of an unowned card, put the
			// owned card first and otherwise return 0. For example, an owned level 10 against an
			// owned level 12 returns 1. The stat cases below follow the same pattern.
			case SortMode.LEVEL:
				if ( (other.characterData.level  > characterData.level) && other.owned) {
					return 1;
				} else if ((other.characterData.level < characterData.level) && owned) {
					return -1;
				} else {
					if (owned && (!other.owned)) {
						return -1;
					} else {
						return 0;
					}
				}

			case SortMode.RANK:
				if ((other.characterData.GetRank() > characterData.GetRank()) && other.owned) {
					return 1;
				} else if ((other.characterData.GetRank() < characterData.GetRank()) && owned) {
					return -1;
				} else {
					if (owned && (!other.owned)) {
						return -1;
					} else {
						return 0;
					}
				}

			case SortMode.POWER:
				if ( (other.characterData.power  > characterData.power) && other.owned) {
					return 1;
				} else if ((other.characterData.power < characterData.power) && owned) {
					return -1;
				} else {
					if (owned && (!other.owned)) {
						return -1;
					} else {
						return 0;
					}
				}

			case SortMode.HP:
				if ( (other.characterData.hp  > characterData.hp) && other.owned) {
					return 1;
				} else if ((other.characterData.hp < characterData.hp) && owned) {
					return -1;
				} else {
					if (owned && (!other.owned)) {
						return -1;
					} else {
						return 0;
					}
				}

			case SortMode.COLOR:
				if ( (other.characterData.colorType  > characterData.colorType) && other.owned) {
					return 1;
				} else if ((other.characterData.colorType < characterData.colorType) && owned) {
					return -1;
				} else {
					if (owned && (!other.owned)) {
						return -1;
					} else {
						return 0;
					}
				}

			case SortMode.COMBAT:
				if ( (other.characterData.combat  > characterData.combat) && other.owned) {
					return 1;
				} else if ((other.characterData.combat < characterData.combat) && owned) {
					return -1;
				} else {
					if (owned && (!other.owned)) {
						return -1;
					} else {
						return 0;
					}
				}

			case SortMode.INTEL:
				if ( (other.characterData.intel  > characterData.intel) && other.owned) {
					return 1;
				} else if ((other.characterData.intel < characterData.intel) && owned) {
					return -1;
				} else {
					if (owned && (!other.owned)) {
						return -1;
					} else {
						return 0;
					}
				}

			case SortMode.SUPPORT:
				if ( (other.characterData.support  > characterData.support) && other.owned) {
					return 1;
				} else if ((other.characterData.support < characterData.support) && owned) {
					return -1;
				} else {
					if (owned && (!other.owned)) {
						return -1;
					} else {
						return 0;
					}
				}

			case SortMode.MEDIC:
				if ( (other.characterData.medic  > characterData.medic) && other.owned) {
					return 1;
				} else if ((other.characterData.medic < characterData.medic) && owned) {
					return -1;
				} else {
					if (owned && (!other.owned)) {
						return -1;
					} else {
						return 0;
					}
				}

			// Quantity is compared whatever the ownership, highest first; on a tie the owned card
			// goes first.
			case SortMode.QUANTITY:
				if (other.characterData.quantity > characterData.quantity) {
					return 1;
				} else if (other.characterData.quantity < characterData.quantity) {
					return -1;
				} else {
					if (owned && (!other.owned)) {
						return -1;
					} else {
						return 0;
					}
				}

			// The reverse of the others: a lower rarity goes first. Returning -1 when the other's
			// rarity is higher puts this card ahead.
			case SortMode.RARITY:
				if (other.characterData.rarity > characterData.rarity) {
					return -1;
				} else if (other.characterData.rarity < characterData.rarity) {
					return 1;
				} else {
					return 0;
				}

			default:
				return 0;
		}
	}

	/// <summary>
	/// The four expedition-stat sort modes swap the level label, arrow panel and progress bar for
	/// the stat ratings. Every other mode shows the level widgets.
	/// </summary>
	public void ToggleDisplayBasedOnSort(){
		bool showLevel = true;

		if (HeroPanelManager.Instance.sortMode == SortMode.COMBAT 
			|| HeroPanelManager.Instance.sortMode == SortMode.INTEL 
			|| HeroPanelManager.Instance.sortMode == SortMode.SUPPORT 
			|| HeroPanelManager.Instance.sortMode == SortMode.MEDIC) {
			showLevel = false;
		}

		expeditionStats.SetActive (!showLevel);
		levelUpArrowPanel.SetActive (showLevel);
		levelLabel.gameObject.SetActive (showLevel);
		levelProgressBar.SetActive (showLevel);

		SetDim ();
	}

	/// <summary>
	/// Acts only in the scene named "Menu". EXAMINE clears the dim, and ASSIGN_MISSION dims heroes
	/// that are not FREE. Other combinations leave the dim as it was, so heroStatus must be current
	/// before this runs.
	/// </summary>
	void SetDim () {
		if (SceneManager.GetActiveScene().name == "Menu") {
			if (HeroPanelManager.Instance.interactMode == InteractMode.EXAMINE) {
				if (dim) {
					dim.SetActive (false);
				}
			} else if (HeroPanelManager.Instance.interactMode == InteractMode.ASSIGN_MISSION && heroStatus != HeroStatus.FREE) {
				if (dim) {
					dim.SetActive (true);
				}
			} 
		} 
	}

	/// <summary>
	/// bonusEffect shows the card art copied in SetCardDisplay; it is visible only while the hero
	/// has an event bonus.
	/// </summary>
	public void CheckBonus() {
		if (characterData.hasEventBonus) {
			if (bonusEffect) {
				bonusEffect.gameObject.SetActive (true);
			}
		} else {
			if (bonusEffect) {
				bonusEffect.gameObject.SetActive (false);
			}
		}
	}

	public void HideBonus() {
		if (bonusEffect) {
			bonusEffect.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// The card is locked if either its color or its race matches the ban in the current domination
	/// rule; one match is enough.
	/// </summary>
	public void CheckDominationState () {
		LevelRule dominationRule = DominationEventManager.Instance.eventData.dominationRule;
		bool isLocked = false;

		if (EventCombatSetupManager.Instance.GetColorBan (dominationRule) == characterData.colorType) {
			isLocked = true;
		}
		if (EventCombatSetupManager.Instance.GetRaceBan (dominationRule) == characterData.race) {
			isLocked = true;
		}

		dominationLock.SetActive (isLocked);
	}

	public void HideDominationState () {
		dominationLock.SetActive (false);
	}

	/// <summary>
	/// Any interact mode not listed falls back to examining.
	/// </summary>
	public void Interact(){
		switch (HeroPanelManager.Instance.interactMode) {
		case InteractMode.EXAMINE:
			ExamineCard ();
			break;

		case InteractMode.ASSIGN_MISSION:
			AssignMission ();
			break;

		case InteractMode.REMOVE:
			RemoveCard ();		
			break;

		default:
			ExamineCard ();
			break;
		}
	}

    /// <summary>
    /// Ignored for empty slots and while a dialog is active. An empty slot is a null, empty or
    /// EMPTYSLOT entry; when exactly two are counted, removal is refused with a prompt.
    /// </summary>
    private void RemoveCard () {

		if (characterData.name.Contains ("EMPTYSLOT")) {
			return;
		}

        if (DialogMenu.Instance.dialogState == DialogState.Active)
        {
            return;
        }

        PartyData currentParty = PartyDataManager.Instance.GetActivePartyData ();
		int emptySlot = 0;

		for (int i = 0; i < currentParty.party0.Count; i++) {
			if (string.IsNullOrEmpty (currentParty.party0 [i]) || currentParty.party0 [i].Contains ("EMPTYSLOT")) {
				emptySlot++;
			}
		}

		Debug.Log ("EmptySlot: " + emptySlot);

		if (emptySlot == 2) {
			GenericPromptData oneHeroRequired = new GenericPromptData(
				PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
				PromptsDB.Instance.GetRow(PromptsDB.rowIds.OneHeroRequired).GetStringDataByIndex(GameManager.language),
				null, null, PopUpColor.RED, ButtonOption.SINGLE, null);

			GenericPromptManager.Instance.ShowGenericPromptMenu (oneHeroRequired, false);
		} else {
            

            // Every slot holding this hero's name is cleared, and the party is saved after each
            // match. Team and collection views are then refreshed.
            for (int i = 0; i < currentParty.party0.Count; i++) {
				if (currentParty.party0[i] == characterData.name) {
					currentParty.party0 [i] = string.Empty;

					PartyDataManager.Instance.SaveNewParty (currentParty);

					Debug.Log ("Removed Card");
				}
			}
            
			HeroPanelManager.Instance.RefreshTeam (RefreshMode.ALL);
			HeroPanelManager.Instance.RefreshCollection (RefreshMode.ALL);
        }
        

        // Runs on both branches, so the bonus is hidden and the drop sound plays even when removal
        // was refused.
        HideBonus ();
        
		AudioManager.Instance.Play ("event:/UI/DropCard");
	}

	/// <summary>
	/// Empty slots are caught only by these exact names or an empty string. An unowned card tapped
	/// while a dialog is active tries to unlock instead of showing options.
	/// </summary>
	public void ExamineCard(){
		if (characterData.name == "EMPTYSLOT0" || characterData.name == "EMPTYSLOT1" || characterData.name == "EMPTYSLOT2" || characterData.name == string.Empty) {
			AudioManager.Instance.Play ("event:/UI/Error");
			return;
		}

		if (!owned && DialogMenu.Instance.dialogState == DialogState.Active) {
			TryUnlock ();
		} else {
			if (SceneManager.GetActiveScene ().name == "Menu") {
				if (!optionsPanel.activeInHierarchy) {
					AudioManager.Instance.Play ("event:/UI/Confirm4");
					// Opening goes through the broadcast so every other card closes its panel;
					// closing stays local.
					PlayerActionTracker.Instance.ReportAction (PlayerAction.OnToggleHeroOptions, new string[]{this.gameObject.name});
				} else {
					AudioManager.Instance.Play ("event:/UI/Back");
					HideHeroOptions ();
				}
			} else {
				ShowStats ();
			}
		}
	}

	/// <summary>
	/// Hides the level, progress, stat and unlock widgets while the panel is open. Assign is
	/// enabled only for owned heroes not on a mission, and stats are disabled while a dialog is
	/// active.
	/// </summary>
	void ShowHeroOptions () {
        
		iOSHapticController.instance.TriggerImpactMedium ();

		optionsPanel.SetActive (true);
		levelUpArrowPanel.SetActive (false);

		expeditionStats.SetActive (false);
		levelProgressBar.SetActive (false);
		levelLabel.gameObject.SetActive (false);

		unlockButton.SetActive (false);

		if  (owned && heroStatus != HeroStatus.MISSION) {
			assignButton.GetComponent<Button> ().interactable = true;
		} else {
			assignButton.GetComponent<Button> ().interactable = false;
		}

		if (DialogMenu.Instance.dialogState == DialogState.Active) {
			statButton.interactable = false;
		} else {
			statButton.interactable = true;
		}
	}

	/// <summary>
	/// ToggleDisplayBasedOnSort restores the widgets that depend on the sort mode. The last line
	/// then shows the arrow panel whatever that mode chose.
	/// </summary>
	void HideHeroOptions () {
		optionsPanel.SetActive (false);
		ToggleDisplayBasedOnSort ();

		if (!characterData.name.Contains ("EMPTYSLOT")) {
			unlockButton.SetActive (!owned);
		}

		levelUpArrowPanel.SetActive (true);
	}

	/// <summary>
	/// Picks the action to report when the stats menu closes, from the scene and panel mode.
	/// Unknown cases log an error and leave it as None.
	/// </summary>
	public void ShowStats() {
		AudioManager.Instance.Play ("event:/UI/Confirm");
		PlayerAction onResumePlayerAction = PlayerAction.None;

		Scene sceneName = SceneManager.GetActiveScene ();

		switch (sceneName.name) {

		case "Menu":
			switch (HeroPanelManager.Instance.panelMode) {
			case HeroPanelMode.NORMAL:
				onResumePlayerAction = PlayerAction.OnViewPartyMenu;
				break;

			case HeroPanelMode.EVENT_COMBAT_SETUP:
				onResumePlayerAction = PlayerAction.OnViewEventCombatSetup;
				break;

			case HeroPanelMode.COMBAT_SETUP:
				onResumePlayerAction = PlayerAction.OnViewCombatSetup;
				break;

			default:
				Debug.LogError ("Condition not found");
				break;
			}
			break;

		case "Game":
			onResumePlayerAction = PlayerAction.OnResumeCombatFromPause;
			break;

		default:
			Debug.LogError ("You can't view hero stats in this scene");
			break;
		}

		HeroStatsManager.Instance.RenderInfo (this, HeroStatTab.Profile, onResumePlayerAction);
		menuButton.ShowMenu ("HeroStatsMenu");
	}

	/// <summary>
	/// Outside the Menu scene the game is unpaused before the assignment menu opens.
	/// </summary>
	public void Assign () {
		AudioManager.Instance.Play ("event:/UI/Confirm");

		if (SceneManager.GetActiveScene().name != "Menu") {
			PauseManager.Instance.Unpause ();
		}
		
		HeroPanelManager.Instance.ShowMainTeamAssignmentMenu (this);
	}

	void AssignMission () {
		MissionDetailsManager.Instance.AssignHero (this);
	}
  
	/// <summary>
	/// Unlocking needs an unowned card whose bar was full at the last SetCardDisplay.
	/// characterData.name must match a CharacterNameDB.rowIds member, or Enum.Parse throws.
	/// </summary>
	public void TryUnlock(){
		if (!owned && levelProgressFill.fillAmount >= 1f) {
			GenericPromptData unlockData = new GenericPromptData (PromptsDB.Instance.GetRow (PromptsDB.rowIds.Awesome).GetStringDataByIndex (GameManager.language).ToUpper (),
				PromptsDB.Instance.GetRow (PromptsDB.rowIds.HeroUnlocked).GetStringDataByIndex (GameManager.language),
				characterData.displayName.ToUpper(), PopUpColor.TEAL, cardImage.sprite, ButtonOption.SINGLE, null);

			GenericPromptManager.Instance.ShowGenericPromptMenu (unlockData, false);
		
			CharacterDataManager.Instance.UnlockHero ((CharacterNameDB.rowIds)(System.Enum.Parse (typeof(CharacterNameDB.rowIds), characterData.name)));
			AudioManager.Instance.Play ("event:/Stingers/Victory");
			HeroPanelManager.Instance.RefreshCollection (RefreshMode.ALL);

        } else {
			
            // The prompt text holds a literal backslash followed by n, which is turned into a real
            // line break here.
            string propmtIntro = PromptsDB.Instance.GetRow(PromptsDB.rowIds.CollectCard).GetStringDataByIndex(GameManager.language).Replace("\\n", Environment.NewLine);
            GenericPromptData lockedData = new GenericPromptData (UIDB.Instance.GetRow(UIDB.rowIds.Locked).GetStringDataByIndex(GameManager.language).ToUpper(),
				propmtIntro,
            characterData.displayName, PopUpColor.VIOLET, cardImage.sprite, ButtonOption.SINGLE, null);

			GenericPromptManager.Instance.ShowGenericPromptMenu (lockedData, false);

			AudioManager.Instance.Play ("event:/UI/Error");
		}
	}
}
