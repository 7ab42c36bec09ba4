/*
 * Details page of one unlocked tech tier, opened from its TechBlock. It shows the tier's name,
 * level, power and description with the cost of the next level against the player's hex coins and
 * loot. Upgrading checks those costs again, prompts when something is short, and otherwise pays
 * them and levels the tier up through TechDataManager; selecting makes the tier its line's active
 * tech.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Google2u;

public class TechInspectorManager : MonoBehaviour
{
    /// <summary>
    /// Singleton slot filled by Awake: the first instance keeps it and any later one destroys its
    /// own GameObject.
    /// </summary>
    private static TechInspectorManager _instance;
    /// <summary>
    /// The tier shown. InitializeTechInspector sets it, and every level, cost and selection step
    /// reads it. UpgradeTech and SelectTech therefore need the page to have been initialized first.
    /// </summary>
    TechBlock techBlock;

    [SerializeField] Text nameLabel;
    [SerializeField] Text levelLabel;
    [SerializeField] Text powerLabel;
    [SerializeField] Text powerValueLabel;
    [SerializeField] Text descriptionLabel;
    [SerializeField] Image icon;

    public GameObject requirementGroup;
    public ArtifactRequirementRenderer hexcoinRequirementRenderer;
    public ArtifactRequirementRenderer loot0RequirementRenderer;
    public ArtifactRequirementRenderer loot1RequirementRenderer;

    public Button upgradeButton;

    public Tweener upgradeBounce;
    public Tweener upgradeFlash;

    public Button selectButton;
    public Text selectButtonLabel;

    public LevelUpDeltaRenderer levelUpDeltaRenderer;

    public static TechInspectorManager Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// Costs of the next level, cached by PrecalculateRequirements. Each is 0 at max level or for a
    /// loot slot the tier doesn't use.
    /// </summary>
    int coinsCost;
    int loot0Cost;
    int loot1Cost;

    /// <summary>
    /// Loot kinds of the tier's two cost slots; Loot.None marks an unused slot.
    /// </summary>
    Loot loot0;
    Loot loot1;

    bool isMaxLevel
    {
        // Reads the block's live level. UpgradeRoutine checks it after the panel refresh, so the
        // choice of feedback depends on the block holding the new level by then.
        get { return techBlock.currentLevel >= TechDataManager.Instance.maxTechLevel; }
    }

    bool hasEnoughCoins
    {
        get { return PlayerDataManager.Instance.GetPlayerGold() >= coinsCost; }
    }

    bool hasEnoughLoot0
    {
        // An unused slot always counts as enough. For example, a cost of 5 against 4 held gives
        // false.
        get { return loot0 == Loot.None || LootDataManager.Instance.GetLootQuantity(loot0) >= loot0Cost; }
    }

    bool hasEnoughLoot1
    {
        get { return loot1 == Loot.None || LootDataManager.Instance.GetLootQuantity(loot1) >= loot1Cost; }
    }

    bool canUpgrade
    {
        // Reads the cached cost fields, so PrecalculateRequirements must run before it for the
        // current tier.
        get { return !isMaxLevel && hasEnoughCoins && hasEnoughLoot0 && hasEnoughLoot1; }
    }


    //---------------------------------------------------------------------------------------------------------------------
    // APPLICATION INITIALIZATION
    //---------------------------------------------------------------------------------------------------------------------

    void Awake()
    {
        // Singleton setup, the same pattern as the panel: the first Awake registers itself.
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    public void InitializeTechInspector(TechBlock _techBlock)
    {
        // Stored before the cost step, which reads the block's type, tier and level.
        techBlock = _techBlock;

        // Costs must be cached before canUpgrade and the requirement renderers below read them.
        PrecalculateRequirements();

        TechType techType = techBlock.techType;
        int tierIndex = techBlock.tierIndex;

        nameLabel.text = TechDataManager.Instance.GetDisplayName(tierIndex, techType).ToUpper();
        // Copies the labels the block last drew instead of recomputing them, so the page matches
        // the panel.
        levelLabel.text = techBlock.levelLabel.text;
        powerLabel.text = techBlock.powerLabel.text;
        powerValueLabel.text = techBlock.powerValueLabel.text;
        descriptionLabel.text = TechDataManager.Instance.GetTechDescription(techType, tierIndex);
        icon.sprite = techBlock.icon.sprite;

        // When this tier is already its line's selection, the select button is disabled and shows
        // the "selected" text.
        if (tierIndex == TechDataManager.Instance.GetSelectedTechTier(techType))
        {
            //Display Equipped
            selectButton.interactable = false;
            selectButtonLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Selected).GetStringDataByIndex(GameManager.language).ToUpper();
        }
        else
        {
            //Display Equip
            selectButton.interactable = true;
            selectButtonLabel.text = UIDB.Instance.GetRow(UIDB.rowIds.Select).GetStringDataByIndex(GameManager.language).ToUpper();
        }

        // Power gained by the next level
        if (canUpgrade)
        {
            // Power gain of one level. For example, power 10 at level 2 and 14 at level 3 shows
            // +4. The delta appears only when canUpgrade holds, so it is hidden while resources
            // are short, not just at max level.
            int nextPower = TechDataManager.Instance.GetRawPowerValue(tierIndex, techType, techBlock.currentLevel + 1);
            int currentPower = TechDataManager.Instance.GetRawPowerValue(tierIndex, techType, techBlock.currentLevel);
            levelUpDeltaRenderer.Initialize(nextPower - currentPower);
            levelUpDeltaRenderer.gameObject.SetActive(true);
        }
        else
        {
            levelUpDeltaRenderer.gameObject.SetActive(false);
        }

        //
        // Requirement Group
        //
        if (!isMaxLevel)
        {
            requirementGroup.SetActive(true);
            // Each renderer gets its cost; a loot renderer may get Loot.None with a cost of 0.
            hexcoinRequirementRenderer.InitializeRenderer(ArtifactRequirementType.HEXCOIN, coinsCost);
            loot0RequirementRenderer.InitializeRenderer(ArtifactRequirementType.LOOT, loot0Cost, loot0);
            loot1RequirementRenderer.InitializeRenderer(ArtifactRequirementType.LOOT, loot1Cost, loot1);
        }
        else
        {
            requirementGroup.SetActive(false);
        }

        // Stays interactable when resources are short, so a tap still reaches UpgradeTech and its
        // prompts.
        upgradeButton.interactable = !isMaxLevel;

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewTechDetailsPage);
        MenuEventManager.Instance.ShowMenu("TechInspectorMenu");
    }

    /// <summary>
    /// Costs of the next level; a loot slot the tier doesn't use costs nothing.
    /// </summary>
    void PrecalculateRequirements()
    {
        TechType techType = techBlock.techType;
        int tierIndex = techBlock.tierIndex;
        int nextLevel = techBlock.currentLevel + 1;

        // The loot kinds are read even at max level, so the slots stay known while all costs are
        // 0.
        loot0 = TechDataManager.Instance.GetLootRequired(tierIndex, techType, 0);
        loot1 = TechDataManager.Instance.GetLootRequired(tierIndex, techType, 1);

        if (isMaxLevel)
        {
            coinsCost = 0;
            loot0Cost = 0;
            loot1Cost = 0;
            return;
        }

        // Costs are for reaching nextLevel. For example, a tier at level 3 reads the level 4
        // costs.
        coinsCost = TechDataManager.Instance.GetHexCost(tierIndex, techType, nextLevel);
        loot0Cost = loot0 == Loot.None ? 0 : TechDataManager.Instance.GetLootCost(tierIndex, techType, nextLevel, 0);
        loot1Cost = loot1 == Loot.None ? 0 : TechDataManager.Instance.GetLootCost(tierIndex, techType, nextLevel, 1);
    }

    //-----------------------------------------------------------------------------------------------------------
    // Upgrade routines
    //-----------------------------------------------------------------------------------------------------------
    public void UpgradeTech()
    {
        // Costs are read again: resources may have changed since the page opened.
        PrecalculateRequirements();

        // At max level only the error sound plays, with no prompt.
        if (isMaxLevel)
        {
            AudioManager.Instance.Play("event:/UI/Error");
            return;
        }

        // Coins are checked before loot, so a player short of both sees only the coin prompt.
        if (!hasEnoughCoins)
        {
            AudioManager.Instance.Play("event:/UI/Error");
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoCoin).GetStringDataByIndex(GameManager.language),
                null, "HexCoin", PopUpColor.VIOLET, ButtonOption.SINGLE, null), true);
            return;
        }

        if (!hasEnoughLoot0 || !hasEnoughLoot1)
        {
            // When both loot slots are short, loot0 is the one named.
            Loot missingLoot = !hasEnoughLoot0 ? loot0 : loot1;

            AudioManager.Instance.Play("event:/UI/Error");
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoLoot).GetStringDataByIndex(GameManager.language),
                LootDataUtility.Instance.GetLootDisplayName(missingLoot),
                PopUpColor.VIOLET, LootDataUtility.Instance.GetIcon(missingLoot), ButtonOption.SINGLE, null), false);
            return;
        }

        // Cancels a routine still waiting for its frame. Its payment and level-up already happened
        // before its yield, so only its page redraw is dropped, and the new routine redraws the
        // page anyway.
        StopAllCoroutines();
        StartCoroutine(UpgradeRoutine());
    }

    IEnumerator UpgradeRoutine()
    {
        // Pay the hex coins and loot
        PlayerDataManager.Instance.SavePlayerGold(-coinsCost, false);
        // Loot is paid by saving a negative delta, and only for the slots in use.
        if (loot0 != Loot.None)
            LootDataManager.Instance.SaveNewLootData(loot0, -loot0Cost);
        if (loot1 != Loot.None)
            LootDataManager.Instance.SaveNewLootData(loot1, -loot1Cost);

        // Redraws loot quantities so the panel shows the payment.
        LootPanelManager.Instance.RefreshAllLoot();

        // Save the new level; the panel's refresh redraws this block with it
        TechDataManager.Instance.LevelUpAndSaveData(techBlock.techType, techBlock.tierIndex);
        // Redraws every block, this one included, before isMaxLevel below and the page refresh
        // read its level and labels.
        TechPanelManager.Instance.RefreshTechPanelManager();

        // Feedbacks
        if (isMaxLevel)
            PlayMaxLevelFeedback();
        else
            PlayUpgradeFeedback();

        // Waits one frame before redrawing the page.
        yield return null;

        // Recomputes the costs for the following level and shows the page again.
        InitializeTechInspector(techBlock);
    }


    //-----------------------------------------------------------------------------------------------------------
    // MISC
    //-----------------------------------------------------------------------------------------------------------

    void PlayUpgradeFeedback()
    {
        AudioManager.Instance.Play("event:/Stingers/TechUpgrade", 1.5f);
        upgradeBounce.DoTween();
        // The flash object is activated before its tween starts.
        upgradeFlash.gameObject.SetActive(true);
        upgradeFlash.DoTween();
        // The ripple is placed at the bounce target's world position.
        RippleEffect.Instance.EmitRipple(upgradeBounce.transform.position, DimensionSpace.World);
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUpgradeTech);
    }

    void PlayMaxLevelFeedback()
    {
        // Max level uses a different stinger and its own feedback menu, but reports the same
        // OnUpgradeTech action as a normal upgrade.
        AudioManager.Instance.Play("event:/Stingers/HeroLevelUp", 1.5f);
        MenuEventManager.Instance.ShowMenu("TechMaxLevelFeedback");
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUpgradeTech);
    }


    //-----------------------------------------------------------------------------------------------------------
    // Select routine
    //-----------------------------------------------------------------------------------------------------------

    public void SelectTech()
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnSelectTech);

        // The saved selection comes before the panel refresh, which redraws the blocks from it.
        TechDataManager.Instance.SetSelectionAndSaveData(techBlock.techType, techBlock.tierIndex);
        TechPanelManager.Instance.RefreshTechPanelManager();

        AudioManager.Instance.Play("event:/UI/EquipTech");

        // The prompt reuses the page's name label and icon as shown, not values fetched again.
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
            PromptsDB.Instance.GetRow(PromptsDB.rowIds.Awesome).GetStringDataByIndex(GameManager.language).ToUpper(),
            PromptsDB.Instance.GetRow(PromptsDB.rowIds.EquippedTech).GetStringDataByIndex(GameManager.language),
            nameLabel.text,
            PopUpColor.TEAL, icon.sprite, ButtonOption.SINGLE, null), false);

        // The page closes right after the confirmation prompt is shown.
        HideTechInspectorManager();
    }


    //-----------------------------------------------------------------------------------------------------------
    // PANEL BEHAVIOR
    //-----------------------------------------------------------------------------------------------------------

    public void HideTechInspectorManager()
    {
        // Stops a pending UpgradeRoutine, whose redraw would otherwise reopen the menu after it
        // was hidden.
        StopAllCoroutines();

        // Reports the return to the tech menu before hiding this page.
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewTechMenu);
        MenuEventManager.Instance.HideMenu("TechInspectorMenu");
    }
}
