/*
 * Drives a hero panel made of a three-slot team row and a collection grid with one card per roster
 * entry, all cloned from a hidden template card. Initialize builds both lists once; RefreshTeam
 * and RefreshCollection later rebind the existing cards to current party and character data
 * instead of recreating them. ReparentMenuRoutine moves the shared scroll view under another
 * screen and sets panelMode, interactMode, sortMode and block visibility; ResetParent brings it
 * back with fixed defaults. isAtOriginPoint records which of the two happened last, and the bonus
 * and domination markers read panelMode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Google2u;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class HeroPanelManager : CanvasRoot
{
	private static HeroPanelManager _instance;

	public RectTransform contentPanel;

	public Dropdown sortingDropdown;

	public RectTransform listParentProxy;

	public RectTransform originalCard;

	public GameObject hostGroup;

	public RectTransform teamRoot;

	public RectTransform collectionRoot;

	public RectTransform teamBlock;

	public RectTransform collectionBlock;

	public RectTransform collectionBar;

	public RectTransform assignmentBlock;

	public RectTransform assignmentNavBar;

	public AssignmentCard assignmentCard;

	[HideInInspector]
	public InteractMode interactMode;

	public HeroPanelMode panelMode;

	public ScrollSwipeManager scrollSwipeManager;

	public ChildScrollRect childScrollRect;

	public SortMode sortMode;

	[SerializeField]
	private Text collectionLabel;

	public List<HeroCard> teamCardList;

	public List<HeroCard> heroCardList;

	[Header("Tutorial")]
	[SerializeField]
	private GameObject leftHeroAssignTutorial;

	[SerializeField]
	private GameObject rightHeroAssignTutorial;

	private bool isAtOriginPoint = true;

	public static HeroPanelManager Instance
	{
		get
		{
			return _instance;
		}
	}

	/// <summary>
	/// The first instance becomes the singleton; any later copy destroys its own GameObject, so
	/// Instance stays null until one Awake has run.
	/// </summary>
	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else if (_instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private void Start()
	{
		// Invoke finds the method by its name string, so renaming Initialize stops setup from
		// running without a compile error.
		Invoke("Initialize", 0.1f);
	}

	private void Initialize()
	{
		// The template stays hidden so it takes no place in the layout; each clone is activated
		// explicitly after it is added to its list.
		originalCard.gameObject.SetActive(value: false);
		PopulateTeam();
		PopulateCollection();
		assignmentNavBar.gameObject.SetActive(false);
		assignmentBlock.gameObject.SetActive(false);
	}

	private void PopulateTeam()
	{
		teamCardList = new List<HeroCard>();
		// The team row always has three slots, and RefreshTeam reads party0 with the same index,
		// so the active party needs at least three entries.
		for (int i = 0; i < 3; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(originalCard.gameObject, teamRoot);
			gameObject.transform.SetParent(teamRoot);
			teamCardList.Add(gameObject.GetComponent<HeroCard>());
			gameObject.SetActive(value: true);
			gameObject.name = $"TeamCard ({i})";
		}
		RefreshTeam(RefreshMode.ALL);
	}

	private void PopulateCollection()
	{
		int num = 0;
		int num2 = CharacterDataUtility.Instance.roster.Length;
		heroCardList = new List<HeroCard>();
		for (int i = 0; i < num2; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(originalCard.gameObject, collectionRoot);
			gameObject.transform.SetParent(collectionRoot);
			heroCardList.Add(gameObject.GetComponent<HeroCard>());
			gameObject.SetActive(value: true);
			gameObject.name = $"CollectionCard ({i})";
			// Card i is bound to roster[i] only here; after sorting, list order no longer follows
			// the roster, so RefreshCollection looks data up by each card's own
			// characterData.name.
			heroCardList[i].SetCharacterData(CharacterDataManager.Instance.GetCharacterData(CharacterDataUtility.Instance.roster[i]));
			if (CharacterDataManager.Instance.IsUnlocked(CharacterDataUtility.Instance.roster[i]))
			{
				heroCardList[i].SetOwnership(own: true);
				num++;
			}
			else
			{
				heroCardList[i].SetOwnership(own: false);
			}
			heroCardList[i].SetCardDisplay(_showStatus: true);
			heroCardList[i].SetCardListType(CardListType.Collection);
		}
		// Sorting runs before the layout rebuild so the grid shows the sorted order in the same
		// frame; the label shows the count of unlocked entries out of the roster length.
		SortCollection(sortMode);
		SetCollectionLabel(num, num2);
		LayoutRebuilder.ForceRebuildLayoutImmediate(contentPanel);
	}

	public void RefreshTeam(RefreshMode mode)
	{
		PartyData activePartyData = PartyDataManager.Instance.GetActivePartyData();
		for (int i = 0; i < teamCardList.Count; i++)
		{
			// With DIFFERENCE_ONLY a slot is skipped when its shown level equals the stored level:
			// shown 5 and stored 5 is skipped, shown 5 and stored 6 is rebound.
			if (mode == RefreshMode.DIFFERENCE_ONLY && teamCardList[i].characterData.level == CharacterDataManager.Instance.GetCharacterLevel(teamCardList[i].characterData.name))
			{
				continue;
			}
			// A slot counts as empty when its id is the empty string or contains "EMPTYSLOT";
			// empty slots are cleared with SetNull and their slot index.
			if (activePartyData.party0[i] != string.Empty && !activePartyData.party0[i].Contains("EMPTYSLOT"))
			{
				// Team cards take the result of CloneCharacter(), while collection cards bind the
				// data object that GetCharacterData returns.
				teamCardList[i].SetCharacterData(CharacterDataManager.Instance.GetCharacterData(activePartyData.party0[i]).CloneCharacter());
				teamCardList[i].SetOwnership(own: true);
				teamCardList[i].SetCardDisplay(_showStatus: false);
				teamCardList[i].SetCardListType(CardListType.Team);
			}
			else
			{
				teamCardList[i].SetNull(i);
			}
		}
		// The pod visualizer is reinitialized after every refresh, even when every slot was
		// skipped.
		HeroPodVisualizer.Instance.InitializeVisualizer();
	}

	public void RefreshCollection(RefreshMode mode)
	{
		int num = 0;
		int num2 = CharacterDataUtility.Instance.roster.Length;
		// The bound comes from the roster length and indexes heroCardList directly, so this needs
		// Initialize to have built the list with one card per roster entry.
		for (int i = 0; i < num2; i++)
		{
			heroCardList[i].SetCharacterData(CharacterDataManager.Instance.GetCharacterData(heroCardList[i].characterData.name));
			if (CharacterDataManager.Instance.IsUnlocked(heroCardList[i].characterData.name))
			{
				heroCardList[i].SetOwnership(own: true);
				num++;
			}
			else
			{
				heroCardList[i].SetOwnership(own: false);
			}
			heroCardList[i].SetCardDisplay(_showStatus: true);
			heroCardList[i].SetCardListType(CardListType.Collection);
		}
		SortCollection(sortMode);
		SetCollectionLabel(num, num2);
		LayoutRebuilder.ForceRebuildLayoutImmediate(contentPanel);
	}

	private void SetCollectionLabel(int owned, int total)
	{
		// Text is the localized Collection row for GameManager.language, then a space and
		// owned/total; 12 unlocked of 30 ends in "12/30".
		collectionLabel.text = string.Concat(UIDB.Instance.GetRow(UIDB.rowIds.Collection).GetStringDataByIndex(GameManager.language), " ", owned, "/", total);
	}

	public void ShowMainView()
	{
		FadeInCanvasGroup(10f);
		interactMode = InteractMode.EXAMINE;
		teamBlock.gameObject.SetActive(value: true);
		collectionBlock.gameObject.SetActive(value: true);
		assignmentBlock.gameObject.SetActive(value: false);
		assignmentNavBar.gameObject.SetActive(value: false);
		PlayerActionTracker.Instance.ReportAction(PlayerAction.OnDismissAssignHeroPage);
		MenuEventManager.Instance.ShowMenu("NavigationMenu");
		MenuEventManager.Instance.HideMenu("HeroStatsMenu");
		scrollSwipeManager.SetScrollActive(active: true);
		childScrollRect.enabled = true;
		// The host group is shown only while the scroll view sits under this panel; after
		// ReparentMenuRoutine it stays hidden until ResetParent runs.
		if (isAtOriginPoint)
		{
			hostGroup.SetActive(value: true);
		}
		else if (!isAtOriginPoint)
		{
			hostGroup.SetActive(value: false);
		}
		Invoke("SafeLayoutRebuild", 0.1f);
	}

	private void SafeLayoutRebuild()
	{
		LayoutRebuilder.ForceRebuildLayoutImmediate(teamRoot);
	}

	public void OnSortDropdown()
	{
		AudioManager.Instance.Play("event:/UI/PickUpCard");
	}

	public void OnSortSelect()
	{
		// The dropdown index is cast directly to SortMode, so the dropdown options must follow the
		// enum's order.
		sortMode = (SortMode)sortingDropdown.value;
		SortCollection(sortMode);
		AudioManager.Instance.Play("event:/UI/AssignCard");
	}

	public void SortCollection(SortMode _sortMode)
	{
		sortMode = _sortMode;
		// List.Sort without a comparer uses HeroCard's own comparison; re-adding each transform as
		// the last sibling then makes the layout group's child order match the sorted list.
		heroCardList.Sort();
		for (int i = 0; i < heroCardList.Count; i++)
		{
			heroCardList[i].transform.SetAsLastSibling();
			heroCardList[i].ToggleDisplayBasedOnSort();
		}
	}

	public void CheckBonuses()
	{
		// Bonus markers are checked only during event combat setup; every other panel mode hides
		// them on both lists.
		if (Instance.panelMode == HeroPanelMode.EVENT_COMBAT_SETUP)
		{
			for (int i = 0; i < heroCardList.Count; i++)
			{
				heroCardList[i].CheckBonus();
			}
			for (int j = 0; j < teamCardList.Count; j++)
			{
				teamCardList[j].CheckBonus();
			}
		}
		else
		{
			HideBonuses();
		}
	}

	public void HideBonuses()
	{
		for (int i = 0; i < heroCardList.Count; i++)
		{
			heroCardList[i].HideBonus();
		}
		for (int j = 0; j < teamCardList.Count; j++)
		{
			teamCardList[j].HideBonus();
		}
	}

	public void CheckDominationLock()
	{
		if (Instance.panelMode == HeroPanelMode.EVENT_COMBAT_SETUP)
		{
			// Domination state is checked only for a DominationEndless level during event combat
			// setup; every other case hides it.
			if (EventCombatSetupManager.Instance.currentLevelData.gamePlayType == GamePlayType.DominationEndless)
			{
				for (int i = 0; i < heroCardList.Count; i++)
				{
					heroCardList[i].CheckDominationState();
				}
				for (int j = 0; j < teamCardList.Count; j++)
				{
					teamCardList[j].CheckDominationState();
				}
			}
			else
			{
				HideDominationLock();
			}
		}
		else
		{
			HideDominationLock();
		}
	}

	public void HideDominationLock()
	{
		for (int i = 0; i < heroCardList.Count; i++)
		{
			heroCardList[i].HideDominationState();
		}
		for (int j = 0; j < teamCardList.Count; j++)
		{
			teamCardList[j].HideDominationState();
		}
	}

	public void ShowMainTeamAssignmentMenu(HeroCard card)
	{
		FadeInCanvasGroup(10f);
		PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewHeroAssignPage);
		MenuEventManager.Instance.HideMenu("NavigationMenu");
		MenuEventManager.Instance.HideMenu("HeroStatsMenu");
		scrollSwipeManager.SetScrollActive(active: false);
		collectionBlock.gameObject.SetActive(value: false);
		childScrollRect.enabled = false;
		interactMode = InteractMode.REMOVE;
		assignmentBlock.gameObject.SetActive(value: true);
		assignmentNavBar.gameObject.SetActive(value: true);
		assignmentCard.Initialize(card);
		// The content snaps back to the top vertically while keeping its horizontal position.
		contentPanel.anchoredPosition = new Vector2(contentPanel.anchoredPosition.x, 0f);
	}

	/// <summary>
	/// Runs over three frames: hide the canvas group, move the scroll view under _parent, then a
	/// frame later stretch it to the parent and apply the flags, then a frame later reset scrolling
	/// and fade in. panelMode is set first because CheckBonuses and CheckDominationLock read it.
	/// </summary>
	public IEnumerator ReparentMenuRoutine(Transform _parent, SortMode _sortMode, InteractMode _interactMode, bool _showTeam, bool _showCollection, bool _showCollectionBar, bool _showHost, HeroPanelMode _panelMode)
	{
		HideCanvasGroup();
		panelMode = _panelMode;
		childScrollRect.transform.SetParent(_parent);
		contentPanel.anchoredPosition = Vector2.zero;
		yield return null;
		childScrollRect.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		childScrollRect.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		isAtOriginPoint = false;
		hostGroup.SetActive(_showHost);
		teamBlock.gameObject.SetActive(_showTeam);
		collectionBlock.gameObject.SetActive(_showCollection);
		collectionBar.gameObject.SetActive(_showCollectionBar);
		interactMode = _interactMode;
		sortMode = _sortMode;
		SortCollection(sortMode);
		childScrollRect.transform.localScale = Vector3.one;
		Instance.CheckBonuses();
		CheckDominationLock();
		yield return null;
		// Position and velocity are zeroed again here, after sorting and the block toggles have
		// changed the content size.
		contentPanel.anchoredPosition = Vector2.zero;
		childScrollRect.velocity = Vector2.zero;
		FadeInCanvasGroup(10f);
	}

	private void Update()
	{
		// Pressing M returns the content to the origin and stops any scrolling motion.
		if (Input.GetKeyDown(KeyCode.M))
		{
			contentPanel.anchoredPosition = Vector2.zero;
			childScrollRect.velocity = Vector2.zero;
		}
	}

	public void ResetParent()
	{
		StartCoroutine("ResetParentRoutine");
	}

	/// <summary>
	/// Brings the scroll view back under this panel with fixed defaults: NORMAL mode, EXAMINE
	/// interaction, LEVEL sort and all blocks visible. Unlike ReparentMenuRoutine it neither fades
	/// the canvas group nor rechecks bonus or domination markers.
	/// </summary>
	private IEnumerator ResetParentRoutine()
	{
		panelMode = HeroPanelMode.NORMAL;
		childScrollRect.transform.SetParent(base.transform);
		contentPanel.anchoredPosition = Vector2.zero;
		yield return null;
		isAtOriginPoint = true;
		hostGroup.SetActive(value: true);
		childScrollRect.GetComponent<RectTransform>().offsetMax = Vector2.zero;
		childScrollRect.GetComponent<RectTransform>().offsetMin = Vector2.zero;
		teamBlock.gameObject.SetActive(value: true);
		collectionBlock.gameObject.SetActive(value: true);
		collectionBar.gameObject.SetActive(value: true);
		interactMode = InteractMode.EXAMINE;
		sortMode = SortMode.LEVEL;
		SortCollection(sortMode);
		childScrollRect.transform.localScale = Vector3.one;
		yield return null;
	}

	/// <summary>
	/// At most one of the two assignment hints is visible at a time; DisableHeroAssignTutorial
	/// hides both.
	/// </summary>
	public void EnableLeftHeroAssignTutorial()
	{
		leftHeroAssignTutorial.SetActive(value: true);
		rightHeroAssignTutorial.SetActive(value: false);
	}

	public void EnableRightHeroAssignTutorial()
	{
		leftHeroAssignTutorial.SetActive(value: false);
		rightHeroAssignTutorial.SetActive(value: true);
	}

	public void DisableHeroAssignTutorial()
	{
		leftHeroAssignTutorial.SetActive(value: false);
		rightHeroAssignTutorial.SetActive(value: false);
	}
}
