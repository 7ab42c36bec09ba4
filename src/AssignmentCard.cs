/*
 * A singleton drag-and-drop card that lets the player drop a hero onto one of three team slots.
 * Awake clones the template HeroCard as the card's visible child, and Initialize must run before a
 * drag to load the chosen hero and reopen all slots. While dragging, OnDrag picks the nearest
 * permitted slot within range and lights its glow. OnEndDrag then either starts AssignCharacter,
 * which writes the hero into the active party's party0 list, saves it and refreshes the hero
 * panels, or sends the card back to origin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AssignmentCard : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    #region Variables
    private static AssignmentCard _instance;
    public static AssignmentCard Instance
    {
        get { return _instance; }
    }

    public RectTransform origin;
    public Camera eventCamera;
    public Vector3 offset;
    public HeroCard originalCard;
    public float distanceThreshold = 100f;

    private HeroCard inputCard;
    private HeroCard assignmentCard;
    private string inputCardHeroName = string.Empty;

    private HeroCard targetCard;
    private HeroCard lastTargetCard;

    private RectTransform cardTransform;

    private float distance;

    /// <summary>
    /// A nonzero entry lets the team slot at that index receive the card. Its three entries match
    /// the three slots that OnDrag checks.
    /// </summary>
    [SerializeField] private int[] assignability = new int[] { 1, 1, 1 };
    #endregion

    #region MonoBehaviour Functions
    private void Awake()
    {
        // The first instance claims the singleton, and any later instance destroys its own
        // GameObject.
        if(_instance == null)
        {
            _instance = this;
        }

        if(_instance != this)
        {
            Destroy(gameObject);
        }

        if(cardTransform == null)
        {
            cardTransform = GetComponent<RectTransform>();
        }

        GameObject copyCard = Instantiate(originalCard.gameObject, transform);

        copyCard.transform.SetParent(transform);
        assignmentCard = copyCard.GetComponent<HeroCard>();

        copyCard.transform.position = transform.position;
        LayoutElement layoutElement = copyCard.GetComponent<LayoutElement>();

        // Sizes the clone from its LayoutElement's preferred width and height so that it matches
        // the template's intended size.
        copyCard.GetComponent<RectTransform>().sizeDelta = new Vector2(layoutElement.preferredWidth, layoutElement.preferredHeight);
        copyCard.SetActive(true);
    }
    #endregion

    #region Dragging Interface
    public void Initialize(HeroCard _card)
    {
        cardTransform.anchoredPosition = origin.anchoredPosition;

        inputCard = _card;
        // The name is cached here so that AssignCharacter can still read it after the drag.
        inputCardHeroName = inputCard.characterData.name;

        assignmentCard.SetCharacterData(inputCard.characterData);
        assignmentCard.SetOwnership(true);
        assignmentCard.SetCardDisplay(false);

        // Every call reopens all three slots, so any restriction must be set after Initialize.
        SetAssignability(1, 1, 1);
    }

    public void SetAssignability(int slot0, int slot1, int slot2)
    {
        assignability[0] = slot0;
        assignability[1] = slot1;
        assignability[2] = slot2;
    }
    #endregion

    #region Event Handlers
    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.Play("event:/UI/PickUpCard");
        targetCard = null;
    }
    
    public void OnDrag(PointerEventData eventData)
    {
        cardTransform.transform.position = eventData.position;

        // 10000 is a starting value above any accepted distance, and only slots closer than
        // distanceThreshold can win. For example, with slots at 80 and 60 and the default
        // threshold of 100, the slot at 60 becomes the target.
        distance = 10000f;
        targetCard = null;

        for(int i = 0; i < 3; i++)
        {
            if(assignability[i] != 0)
            {
                var newDistance = Vector3.Distance(cardTransform.transform.position, HeroPanelManager.Instance.teamCardList[i].transform.position);
                
                // Each permitted slot's glow is cleared every frame so that only the current
                // target stays lit. Slots marked 0 are skipped, including their glow.
                HeroPanelManager.Instance.teamCardList[i].glow.SetActive(false);
                
                if(newDistance < distanceThreshold && newDistance < distance)
                {
                    distance = newDistance;
                    targetCard = HeroPanelManager.Instance.teamCardList[i];
                }
            }
        }

        if(targetCard)
        {
            // The hover sound plays only when the target changes, not on every drag frame.
            if (lastTargetCard != targetCard)
            {
                AudioManager.Instance.Play("event:/UI/HoverCard");
            }

            targetCard.glow.SetActive(true);
        }

        lastTargetCard = targetCard;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Clears all three glows, whether or not their slots were permitted.
        for (int i = 0; i < 3; i++)
        {
            HeroPanelManager.Instance.teamCardList[i].glow.SetActive(false);
        }

        if (targetCard != null)
        {
            // Do assign
            StartCoroutine(AssignCharacter());
        }
        else
        {
            AudioManager.Instance.Play("event:/UI/DropCard");
            cardTransform.position = origin.position;
        }
    }

    private IEnumerator AssignCharacter()
    {
        AudioManager.Instance.Play("event:/UI/AssignCard");

        PartyData activePartyData = PartyDataManager.Instance.GetActivePartyData();

        string heroName = inputCardHeroName;
        string targetName = targetCard.characterData.name;
        // Stays at -1 when the dragged hero is not already in the party.
        int index = -1;

        // Check whether the hero is in the list
        if (activePartyData.party0.Contains(heroName))
        {
            index = activePartyData.party0.IndexOf(heroName);
        }

        // The target's place gets the hero, and if the hero was already in the party, its old
        // place gets the target, which swaps the two. For example, with [A,B,C] and C dropped on
        // A, index is 2, so the list becomes [C,B,A]. Dropping D, who is not in the party, on A
        // gives [D,B,C].
        activePartyData.party0[activePartyData.party0.IndexOf(targetName)] = heroName;

        if (index != -1)
        {
            activePartyData.party0[index] = targetName;
        }

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnAssignedHero);
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnDismissAssignHeroPage);

        switch (HeroPanelManager.Instance.panelMode)
        {
            case HeroPanelMode.NORMAL:
                PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewPartyMenu);
                break;

            case HeroPanelMode.COMBAT_SETUP:
                PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewCombatSetup);
                break;

            case HeroPanelMode.EVENT_COMBAT_SETUP:
                PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewEventCombatSetup);
                break;
        }

        PartyDataManager.Instance.SaveNewParty(activePartyData);

        // Waits one frame after saving before the panels are refreshed, and waits again before the
        // card is moved back.
        yield return null;

        HeroPanelManager.Instance.RefreshTeam(RefreshMode.ALL);
        HeroPanelManager.Instance.RefreshCollection(RefreshMode.ALL);

        HeroPanelManager.Instance.ShowMainView();

        yield return null;

        cardTransform.position = origin.position;

        // Ends this coroutine along with any other coroutine running on this component.
        StopAllCoroutines();
    }
    #endregion
}
