/*
 * Shows the detail panel for one artifact block and runs its upgrade and equip actions. Initialize
 * copies the block's labels and caches the upgrade costs. It then decides whether an upgrade is
 * affordable, fills the requirement renderers and opens the menu. UpgradeArtifact asks for
 * confirmation. UpgradeRoutine then deducts the resources, levels the artifact, refreshes the loot
 * and artifact panels, and calls Initialize again one frame later. SelectArtifact saves the
 * selection and closes the panel through HideArtifactInspectorManager, which also stops the
 * pulsing level-up preview.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Google2u;

/// <summary>
/// Scene singleton reached through Instance. Every action method reads artifactBlock and the cached
/// costs, so Initialize must run before UpgradeArtifact or SelectArtifact.
/// </summary>
public class ArtifactInspector : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake to run; Instance returns null until then.
	/// </summary>
	private static ArtifactInspector _instance;
	/// <summary>
	/// The block being inspected, assigned in Initialize. Its labels and icon are copied rather
	/// than rebuilt, so they must already hold the current values.
	/// </summary>
	ArtifactBlock artifactBlock;

	/// <summary>
	/// These serialized labels and the icon are filled from the matching fields of artifactBlock in
	/// Initialize.
	/// </summary>
	[SerializeField] Text nameLabel;
	[SerializeField] Text levelLabel;
    [SerializeField] Text powerLabel;
    [SerializeField] Text powerValueLabel;
    [SerializeField] Text extraLabel;
	[SerializeField] Image icon;
	[SerializeField] Text infoLabel;

    /// <summary>
    /// Hidden at max level, because there is no next level to pay for.
    /// </summary>
    public GameObject requirementGroup;
    public ArtifactRequirementRenderer medalsRequirementRenderer;
    public ArtifactRequirementRenderer hexcoinRequirementRenderer;
    public ArtifactRequirementRenderer loot0RequirementRenderer;
    public ArtifactRequirementRenderer loot1RequirementRenderer;

    public Button upgradeButton;

    public Tweener upgradeBounce;
    public Tweener upgradeFlash;

    public Button selectButton;
    public Text selectButtonLabel;

    public LevelUpDeltaRenderer levelUpDeltaRenderer;

    /// <summary>
    /// Only the alpha of these two colours is overwritten, each frame, by
    /// OscillateLevelUpDeltaVisibility; the RGB set in the Inspector is kept.
    /// </summary>
    public Color levelUpDeltaLabelColor;
    public Color levelUpDeltaSkrimColor;

    public static ArtifactInspector Instance
	{
		get
		{
			return _instance;
		}
	}

    /// <summary>
    /// Costs cached by PrecalculateRequirements. They are read by canUpgrade, the requirement
    /// renderers, the confirmation prompt and UpgradeRoutine, so they are stale until Initialize
    /// runs for the current block.
    /// </summary>
    int medalsCost;
    int coinsCost;
    int loot0Cost;
    int loot1Cost;

    /// <summary>
    /// The two loot types required for the next level; either may be Loot.None, in which case
    /// UpgradeRoutine deducts nothing for it.
    /// </summary>
    Loot loot0;
    Loot loot1;

    /// <summary>
    /// True only when all five checks pass. For example, with a power list of 3 entries and level
    /// 3, it is false whatever the player owns.
    /// </summary>
    bool canUpgrade
    {
        get {
            bool temp = false;

            // This level check also keeps power[artifactBlock.level] in Initialize within range,
            // since that index is read only when canUpgrade is true.
            if (artifactBlock.level < ArtifactDataManager.Instance.artifactData.stats[artifactBlock.artifactIndex].power.Count &&                                                  // Make sure not at max level
                LootDataManager.Instance.GetLootQuantity(Loot.Medal) >= medalsCost &&                                                                                               // Make sure has enough Medals
                PlayerDataManager.Instance.GetPlayerGold() >= coinsCost &&
                LootDataManager.Instance.GetLootQuantity(loot0) >= loot0Cost &&                                                                                                     // Make sure has enough of the first loot
                LootDataManager.Instance.GetLootQuantity(loot1) >= loot1Cost)                                                                                                       // Make sure has enough of the second loot
                temp = true;

            return temp;
        }
    }


    //---------------------------------------------------------------------------------------------------------------------
    // APPLICATION INITIALIZATION
    //---------------------------------------------------------------------------------------------------------------------

    void Awake()
    {
        // The first instance wins. A later copy destroys its whole GameObject, including any other
        // components on it.
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    public void Initialize(ArtifactBlock _artifact)
    {
        artifactBlock = _artifact;

        // Must run before canUpgrade and the requirement renderers below, which read the cached
        // costs and loot types.
        PrecalculateRequirements();

        levelLabel.text = artifactBlock.levelLabel.text;
        nameLabel.text = artifactBlock.nameLabel.text;

        infoLabel.text = artifactBlock.infoLabel.text;

        powerLabel.text = "ARTIFACT POWER";
        // Current power from the data manager. It is subtracted from the next level's power to get
        // the preview delta below.
        powerValueLabel.text = ArtifactDataManager.Instance.GetPowerValue(artifactBlock.artifactIndex).ToString();

        icon.sprite = artifactBlock.icon.sprite;

        // Artifact index 4 is treated the same as an equipped block, so its select button is
        // always disabled.
        if (artifactBlock.equipState.activeSelf || (_artifact.artifactIndex == 4))
        {
            //Display Equipped
            selectButton.interactable = false;
            // The button label comes from the localized UI table in the current language,
            // upper-cased.
            selectButtonLabel.text = Google2u.UIDB.Instance.GetRow(UIDB.rowIds.Selected).GetStringDataByIndex(GameManager.language).ToUpper();
        }
        else
        {
            //Display Equip
            selectButton.interactable = true;
            selectButtonLabel.text = Google2u.UIDB.Instance.GetRow(UIDB.rowIds.Select).GetStringDataByIndex(GameManager.language).ToUpper();
        }

        if (canUpgrade)
        {
            // The next level's power is the entry at the current level. For example, power[level]
            // = 15 with a current value of 10 gives a delta of 5.
            float temp1 = ArtifactDataManager.Instance.artifactData.stats[artifactBlock.artifactIndex].power[artifactBlock.level];
            float temp2 = ArtifactDataManager.Instance.GetPowerValue(artifactBlock.artifactIndex);
            float temp3 = temp1 - temp2;
            levelUpDeltaRenderer.Initialize(temp3);
            levelUpDeltaRenderer.gameObject.SetActive(true);

            // Starts the endless pulse; it is ended only by StopAllCoroutines in the upgrade
            // callback and in HideArtifactInspectorManager.
            StartCoroutine(OscillateLevelUpDeltaVisibility());
        }
        else
        {
            // No preview is shown when the upgrade is unaffordable or at max level.
            levelUpDeltaRenderer.gameObject.SetActive(false);
        }

        //
        // Details panel
        //

        if (artifactBlock.level < ArtifactDataManager.Instance.artifactData.stats[artifactBlock.artifactIndex].power.Count)
        {
            //
            // Requirement Group
            //

            requirementGroup.SetActive(true);
            // Each renderer reads the player's current quantity and compares it with the cost. The
            // loot renderers hide themselves when their cost is 0.
            medalsRequirementRenderer.InitializeRenderer(ArtifactRequirementType.MEDAL, medalsCost);
            hexcoinRequirementRenderer.InitializeRenderer(ArtifactRequirementType.HEXCOIN, coinsCost);
            loot0RequirementRenderer.InitializeRenderer(ArtifactRequirementType.LOOT, loot0Cost, loot0);
            loot1RequirementRenderer.InitializeRenderer(ArtifactRequirementType.LOOT, loot1Cost, loot1);
        }
        else
        {
            // Max level: there is no next level, so no costs are listed.
            requirementGroup.SetActive(false);
        }

        // Uses the same check as the preview, so the button and the delta are shown together.
        upgradeButton.interactable = canUpgrade;

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewArtifactDetailsPage);
        // Reports the view before opening the inspector menu.
        MenuEventManager.Instance.ShowMenu("ArtifactInspectorMenu");
    }

    void PrecalculateRequirements()
    {
        medalsCost = ArtifactDataManager.Instance.GetMedalCost(artifactBlock.artifactIndex);
        coinsCost = ArtifactDataManager.Instance.GetHexCost(artifactBlock.artifactIndex);
        loot0Cost = ArtifactDataManager.Instance.GetLootCost(artifactBlock.artifactIndex, 0);
        loot1Cost = ArtifactDataManager.Instance.GetLootCost(artifactBlock.artifactIndex, 1);

        loot0 = ArtifactDataManager.Instance.GetLootRequired(artifactBlock.artifactIndex, 0);
        loot1 = ArtifactDataManager.Instance.GetLootRequired(artifactBlock.artifactIndex, 1);
    }

    /// <summary>
    /// Runs every frame until stopped. Alpha follows sin(unscaledTime × 4), a cycle of about 1.57
    /// s, and it spends half of each cycle below zero. Unscaled time keeps it moving when the time
    /// scale is 0.
    /// </summary>
    private IEnumerator OscillateLevelUpDeltaVisibility()
    {
        while(true)
        {
            levelUpDeltaLabelColor.a = Mathf.Sin(Time.unscaledTime * 4f);
            levelUpDeltaSkrimColor.a = levelUpDeltaLabelColor.a;

            levelUpDeltaRenderer.UpdateRender(levelUpDeltaLabelColor, levelUpDeltaSkrimColor);

            yield return null;
        }
    }

    //-----------------------------------------------------------------------------------------------------------
    // Upgrade routines
    //-----------------------------------------------------------------------------------------------------------
    public void UpgradeArtifact()
    {
        // The localized prompt text receives the artifact name as {0} and the medal cost as {1}.
        string temp = string.Format(PromptsDB.Instance.GetRow(PromptsDB.rowIds.ArtifactUpgrade).GetStringDataByIndex(GameManager.language),
                                    nameLabel.text, medalsCost);

        // A two-button prompt; the delegate gets true on confirm.
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(null, temp, null,
                                                                                  PopUpColor.VIOLET, artifactBlock.icon.sprite,
                                                                                  ButtonOption.DOUBLE,
                                                                                  delegate (bool result)
                                                                                  {
                                                                                      // canUpgrade is checked again at confirm time, so
                                                                                      // nothing is deducted if the resources changed while
                                                                                      // the prompt was open.
                                                                                      if (result)
                                                                                          if (canUpgrade)
                                                                                          {
                                                                                              // Stops the pulse before upgrading. The Initialize
                                                                                              // call at the end of UpgradeRoutine restarts it if
                                                                                              // the next level is also affordable.
                                                                                              StopAllCoroutines();
                                                                                              StartCoroutine(UpgradeRoutine());
                                                                                          }
                                                                                  }), false);
    }

    /// <summary>
    /// Each save passes a negative amount, so the stored totals drop by the cached costs.
    /// </summary>
    IEnumerator UpgradeRoutine()
    {
        // Save new quantity of gold, medals and loot
        PlayerDataManager.Instance.SavePlayerGold(-coinsCost);
        // Medals are always deducted; the two loot costs only when a loot type is set.
        LootDataManager.Instance.SaveNewLootData(Loot.Medal, -medalsCost);
        if (loot0 != Loot.None)
            LootDataManager.Instance.SaveNewLootData(loot0, -loot0Cost);
        if (loot1 != Loot.None)
            LootDataManager.Instance.SaveNewLootData(loot1, -loot1Cost);

        // The loot panel's refresh itself waits one frame before reading the new quantities.
        LootPanelManager.Instance.RefreshAllLoot();

        // Save Upgrade, it will also update the ArtifactData List on Memory so the ArtifactBlocks will take the new value
        ArtifactDataManager.Instance.LevelUpAndSaveData(artifactBlock.artifactIndex);
        // Re-initializes every artifact block from the saved data, including artifactBlock, so its
        // labels show the new level.
        ArtifactPanelManager.Instance.RefreshPanel();

        // Feedbacks
        PlayUpgradeFeedback();

        // Delay next line to wait for Artifact Data Upgrade
        yield return null;

        // Rebuilds the panel from the refreshed block: new costs, new power value and a new
        // affordability check for the next level.
        Initialize(artifactBlock);
    }


    //-----------------------------------------------------------------------------------------------------------
    // MISC
    //-----------------------------------------------------------------------------------------------------------

    [ContextMenu("PlayUpgradeFeedback")]
    void PlayUpgradeFeedback()
    {
        // Also callable from the component's context menu. It plays the sound, bounce, flash and
        // ripple, and reports OnUpgradeTech.
        AudioManager.Instance.Play("event:/Stingers/TechUpgrade", 1.5f);
        upgradeBounce.DoTween();
        // The flash object is activated before its tween starts.
        upgradeFlash.gameObject.SetActive(true);
        upgradeFlash.DoTween();
        // The ripple is placed at the bounce target's world position.
        RippleEffect.Instance.EmitRipple(upgradeBounce.transform.position, DimensionSpace.World);
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnUpgradeTech);
    }

    /// <summary>
    /// Context-menu entry that plays the max-level sound and shows the TechMaxLevelFeedback menu.
    /// </summary>
    [ContextMenu("PlayMaxLevelFeedback")]
    void PlayMaxLevelFeedback()
    {
        AudioManager.Instance.Play("event:/Stingers/HeroLevelUp", 1.5f);
        MenuEventManager.Instance.ShowMenu("TechMaxLevelFeedback"); 
    }


    //-----------------------------------------------------------------------------------------------------------
    // Select routine
    //-----------------------------------------------------------------------------------------------------------

    public void SelectArtifact()
    {
        // Reports the action, saves the new selection, then refreshes the panel so each block's
        // equip marker is redrawn.
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnSelectArtifact);

        ArtifactDataManager.Instance.SetSelectionAndSaveData(artifactBlock.artifactIndex);
        ArtifactPanelManager.Instance.RefreshPanel();

        AudioManager.Instance.Play("event:/UI/EquipTech");

        // Teal prompt with an upper-cased title, the localized equipped text and the artifact's
        // name.
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.Awesome).GetStringDataByIndex(GameManager.language).ToUpper(),
                                                                                  PromptsDB.Instance.GetRow(PromptsDB.rowIds.EquippedTech).GetStringDataByIndex(GameManager.language),
                                                                                  artifactBlock.nameLabel.text,
                                                                                  PopUpColor.TEAL, artifactBlock.icon.sprite),
                                                                                  false);

        // Closes the inspector right after the prompt is requested.
        HideArtifactInspectorManager();
    }




    //-----------------------------------------------------------------------------------------------------------
    // PANEL BEHAVIOR
    //-----------------------------------------------------------------------------------------------------------

    public void HideArtifactInspectorManager()
    {
        // Stops the level-up pulse, which would otherwise keep running while hidden.
        StopAllCoroutines();

        // Reporting OnViewLootMenu makes LootPanelManager refresh every loot block.
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnViewLootMenu);
        MenuEventManager.Instance.HideMenu("ArtifactInspectorMenu");
    }


}

/// <summary>
/// Selects which resource an ArtifactRequirementRenderer compares against a cost; LOOT also needs a
/// Loot value.
/// </summary>
public enum ArtifactRequirementType
{
    HEXCOIN,
    MEDAL,
    LOOT,
    NONE
}
