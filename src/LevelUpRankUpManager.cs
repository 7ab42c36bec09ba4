/*
 * Runs the level-up and rank-up flow for a hero card through a scene-wide single instance.
 * LevelUpRankUp works out the target level, its gold cost and card count. It then either opens the
 * rank-up dialog or, for a level-up, goes straight to the level-up sequence when the player can
 * afford it. The dialog snapshots the player's loot against four rank-up requirements. TryRankUp
 * spends that loot and plays the rank-up, or shows a prompt naming the first unmet requirement.
 * Both sequences end in LevelUp, which spends gold and cards, saves the hero, and refreshes the
 * hero panels half a second later.
 */
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelUpRankUpManager : MonoBehaviour
{
    [Header("Main Managers")]
    public LevelUpRankUpFeedback feedback;
    public HeroStatsManager heroStatsManager;

    [Header("Rank Up Elements")]
    public Image cardIconRequirement;
    public Image cardIconFeedback;
    /// <summary>
    /// The four requirement lists and lootPanels are read by index 0–3, so each needs at least four
    /// entries.
    /// </summary>
    public List<Image> lootIcons;
    public Text cardQuantityLabel;
    public Text goldQuantityLabel;
    public List<Text> lootQuantityLabel;
    public Button rankUpButton;
    public GameObject managedButtonFlash;
    public Text currentCapLabel;
    public Text nextCapLabel;

    // Loot Panels
    public GameObject[] lootPanels;

    private HeroCard heroCard;
    /// <summary>
    /// Requirements from the hero's data, filled when the rank-up dialog opens and read again by
    /// TryRankUp.
    /// </summary>
    private List<LootData> rankUpLootList;
    /// <summary>
    /// Player loot counts captured when the dialog opened; later checks compare against this
    /// snapshot, not live values.
    /// </summary>
    private List<LootData> playerPossessionLootList;
    /// <summary>
    /// Gold and card costs of the target level, computed in LevelUpRankUp and reused by the dialog,
    /// checks and LevelUp.
    /// </summary>
    private int goldRequired;
    private int quantityRequired;
    [SerializeField] private Animator anim;

    // SINGLETON
    private static LevelUpRankUpManager _instance;

    public HeroCard activeHeroCard
    {
        get => heroCard;
    }

    // SINGLETON //
    public static LevelUpRankUpManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // The first instance to wake claims the singleton; any later duplicate destroys its
        // GameObject.
        if (_instance == null)
            _instance = this;

        if (_instance != this)
            Destroy(gameObject);
    }
    // END OF SINGLETON //

    void OnEnable()
    {
        // Resets the animator to its hidden state each time the object is enabled, so the menu
        // never opens already visible.
        anim.Play("HideMenu");
    }

    public void LevelUpRankUp(HeroCard _heroCard, bool isRankUp)
    {
        this.heroCard = _heroCard;

        int incomingLevel = 1;

        if (!isRankUp)
        {
            incomingLevel = heroCard.characterData.level + 1;
        }
        else
        {
            // A rank-up targets the first level above the current cap: rank 0 gives 21, and rank 1
            // gives 41.
            incomingLevel = (heroCard.characterData.GetRank() + 1) * 20 + 1;
        }

        // Costs come from the target level, so for a rank-up they match what LevelUp later deducts
        // for level + 1 at the cap.
        goldRequired = CharacterDataUtility.Instance.GetCostToLevel(incomingLevel);
        quantityRequired = CharacterDataUtility.Instance.GetCardQuantityToLevel(incomingLevel);
        
        // Initiate Rank Up Sequence
        if (isRankUp) ShowRankUpDialogMenu();
        // Initiate Level Up Sequence
        else if (PlayerDataManager.Instance.GetPlayerGold() >= goldRequired && heroCard.characterData.quantity >= quantityRequired) PlayLevelUpSequence();
    }

    public void ShowRankUpDialogMenu()
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewHeroRankUpPage);
        // Initialize UI Elements in the RankUpDialogMenu
        cardIconRequirement.sprite = heroCard.cardImage.sprite;
        cardIconFeedback.sprite = heroCard.cardImage.sprite;

        cardQuantityLabel.text = string.Format("{0}/{1}", heroCard.characterData.quantity.ToString(), quantityRequired.ToString());
        goldQuantityLabel.text = string.Format("{0}/{1}", PlayerDataManager.Instance.GetPlayerGold().ToString(), goldRequired.ToString());

        rankUpLootList = heroCard.characterData.GetRankUpRequirements();
        playerPossessionLootList = new List<LootData>();

        // Assumes the hero has at least four rank-up requirement entries.
        for (int i = 0; i < 4; i++)
        {
            playerPossessionLootList.Add
            (
                new LootData
                {
                    lootType = rankUpLootList[i].lootType,
                    quantity = LootDataManager.Instance.GetLootQuantity(rankUpLootList[i].lootType)
                }
            );
        }

        for (int i = 0; i < 4; i++)
        {
            // Get Icon of Rank up Requirement Loot
            lootIcons[i].sprite = LootDataUtility.Instance.GetIcon(rankUpLootList[i].lootType);

            // Requirements with zero quantity hide their panel instead of showing a "0/0" label.
            if (rankUpLootList[i].quantity > 0)
            {
                lootQuantityLabel[i].text = string.Format("{0}/{1}", playerPossessionLootList[i].quantity, rankUpLootList[i].quantity.ToString());
                lootPanels[i].SetActive(true);
            }
            else
            {
                lootQuantityLabel[i].text = string.Empty;
                lootPanels[i].SetActive(false);
            }
        }

        int heroRank = heroCard.characterData.GetRank();
       
        // The labels show the current and next level caps: rank 1 shows 40 and 60.
        currentCapLabel.text = ((heroRank + 1) * 20).ToString();
        nextCapLabel.text = ((heroRank + 2) * 20).ToString();

        // Button flash if rankup is possible
        managedButtonFlash.SetActive(isRankUpPossible);

        // Button Interactability if in the Menu
        if (SceneManager.GetActiveScene().name == "Menu")
        {
            rankUpButton.interactable = true;
        }
        else
        {
            rankUpButton.interactable = false;
        }

        MenuEventManager.Instance.ShowMenu("RankUpDialogMenu");
    }

    // First invoked by RankUpButton
    public void TryRankUp()
    {        
        // isRankUpPossible also requires the Menu scene, which ShowRankUpDialogMenu's button
        // interactability matches.
        if (isRankUpPossible)
        {
            for (int i = 0; i < 4; i++)
            {
                // Loot is deducted by saving negative quantities; gold and cards are deducted
                // later in LevelUp.
                LootDataManager.Instance.SaveNewLootData(rankUpLootList[i].lootType, -rankUpLootList[i].quantity);
            }            

            MenuEventManager.Instance.HideMenu("RankUpDialogMenu");
            PlayRankUpSequence();
        }
        else
        {
            // Prompts are checked in priority order: mission, level below cap, gold, cards, then
            // the first short loot type.
            if (heroCard.heroStatus == HeroStatus.MISSION)
            {
                GenericPromptManager.Instance.ShowGenericPromptMenu(
                    new GenericPromptData(
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                        string.Format(PromptsDB.Instance.GetRow(PromptsDB.rowIds.StillOnMission).GetStringDataByIndex(GameManager.language), heroCard.characterData.displayName),
                        null,
                        PopUpColor.VIOLET,
                        heroCard.cardImage.sprite
                    )
                );
            }
            else if (heroCard.characterData.level < (heroCard.characterData.GetRank() + 1) * 20)
            {
                var description = string.Format
                                        (
                                            PromptsDB.Instance.GetRow(PromptsDB.rowIds.LevelToRankUp).GetStringDataByIndex(GameManager.language), 
                                            heroCard.characterData.displayName, 
                                            (heroCard.characterData.GetRank() + 1) * 20
                                        );
                GenericPromptManager.Instance.ShowGenericPromptMenu(
                    new GenericPromptData(
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                        description,
                        null,
                        PopUpColor.VIOLET,
                        heroCard.cardImage.sprite
                    )
                );
            }
            else if (PlayerDataManager.Instance.GetPlayerGold() < goldRequired)
            {
                GenericPromptManager.Instance.ShowGenericPromptMenu(
                    new GenericPromptData(
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoCoin).GetStringDataByIndex(GameManager.language),
                        goldRequired.ToString(),
                        "HexCoin",
                        PopUpColor.VIOLET
                    ),
                    suggestCoinAd: true
                );
            }
            else if (heroCard.characterData.quantity < quantityRequired)
            {
                GenericPromptManager.Instance.ShowGenericPromptMenu(
                    new GenericPromptData(
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                        PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoCards).GetStringDataByIndex(GameManager.language),
                        heroCard.characterData.displayName,
                        PopUpColor.VIOLET,
                        heroCard.cardImage.sprite
                    )
                );
            }
            else
            {
                // Only the first missing loot type is reported, because of the break.
                for (int i = 0; i < 4; i++)
                {
                    if(playerPossessionLootList[i].quantity < rankUpLootList[i].quantity)
                    {
                        GenericPromptManager.Instance.ShowGenericPromptMenu(
                            new GenericPromptData(
                                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                                PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoLoot).GetStringDataByIndex(GameManager.language),
                                LootDataUtility.Instance.GetLootDisplayName(rankUpLootList[i].lootType),
                                PopUpColor.VIOLET,
                                LootDataUtility.Instance.GetIcon(rankUpLootList[i].lootType)
                            )
                        );
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Requires the hero to sit exactly at the cap, for example level 40 at rank 1, and reads the
    /// loot snapshot, so the dialog must be opened first.
    /// </summary>
    private bool isRankUpPossible
    {
        get
        {
            if (SceneManager.GetActiveScene().name == "Menu" &&
            heroCard.characterData.level == (heroCard.characterData.GetRank() + 1) * 20 &&
            (PlayerDataManager.Instance.GetPlayerGold() >= goldRequired) &&
            (heroCard.characterData.quantity >= quantityRequired) &&
            (playerPossessionLootList[0].quantity >= rankUpLootList[0].quantity) &&
            (playerPossessionLootList[1].quantity >= rankUpLootList[1].quantity) &&
            (playerPossessionLootList[2].quantity >= rankUpLootList[2].quantity) &&
            (playerPossessionLootList[3].quantity >= rankUpLootList[3].quantity))
                return true;
            else
                return false;
        }
    }

    // Plays Rank Up Feedback, then records the data
    private void PlayRankUpSequence()
    {
        feedback.PlayRankUpFeedback(heroCard);
        LevelUp();
    }

    private void PlayLevelUpSequence()
    {
        feedback.PlayLevelUpFeedback(heroCard);
        LevelUp();
    }

    /// <summary>
    /// Shared by both sequences; for a rank-up the stored level moves from the cap to the first
    /// level of the next rank.
    /// </summary>
    private void LevelUp()
    {
        // Reduce Gold
        PlayerDataManager.Instance.SavePlayerGold(-goldRequired);

        // LEVEL UP
        string characterName = heroCard.characterData.name;
        int level = heroCard.characterData.level + 1;
        // Deducts the card cost of the new level, the same value computed as quantityRequired in
        // LevelUpRankUp.
        int quantity = heroCard.characterData.quantity - CharacterDataUtility.Instance.GetCardQuantityToLevel(level);
        bool unlocked = true;

        // Set Data
        Entity updatedEntity = new Entity
        {
            name = characterName,
            level = level,
            quantity = quantity,
            unlocked = unlocked
        };

        // NOTE 
        // Delay the invoke because the SetActive only will work after the closing 
        // animation is finished playing for LevelUp. But not for RankUp. 
        CharacterDataManager.Instance.SaveEntityData(updatedEntity);
        Invoke("RefreshCharacterData", 0.5f);
    }

    /// <summary>
    /// Refreshes team and collection panels for changed entries only, then re-renders the stats on
    /// the Profile tab and refreshes the tech panel.
    /// </summary>
    private void RefreshCharacterData()
    {
        HeroPanelManager.Instance.RefreshTeam(RefreshMode.DIFFERENCE_ONLY);
        HeroPanelManager.Instance.RefreshCollection(RefreshMode.DIFFERENCE_ONLY);
        heroStatsManager.RenderInfo(heroCard, HeroStatTab.Profile);
        TechPanelManager.Instance.RefreshTechPanelManager();
    }
}
