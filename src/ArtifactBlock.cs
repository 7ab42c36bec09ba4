/*
 * Drives one artifact card in a list. Initialize pulls level, icon, name, info and equip state
 * from ArtifactDataManager and paints the card. Interact branches on the stored level: unlocked
 * cards open ArtifactInspector, and locked cards show a purchase prompt. That prompt calls back
 * into RequestUnlockArtifact, which checks the player's Medal balance before UnlockArtifact saves
 * the unlock, deducts the cost and calls Initialize again to redraw the card.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArtifactBlock : MonoBehaviour
{
    public int artifactIndex { get; private set; }
    public Image icon;
    public Text levelLabel;
    public int level { get; private set; }
    public Text nameLabel;
    public Text infoLabel;
    public GameObject equipState;
    public GameObject alwaysEquipState;

    [SerializeField] private Material grayMat;

    /// <summary>
    /// Can be called again at any time to redraw the card, because every value is re-read from the
    /// data managers rather than cached from a previous call.
    /// </summary>
    public void Initialize(int index)
    {
        artifactIndex = index;

        level = ArtifactDataManager.Instance.GetArtifactLevel(artifactIndex);
        icon.sprite = ArtifactDataManager.Instance.GetIcon(artifactIndex);

        // A level of zero or less counts as locked: the label gets the localized Locked text and
        // the icon gets the gray material; otherwise the label reads, for example, "LVL 3" with
        // the icon's default material.
        if(level <= 0)
        {
            levelLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Locked).GetStringDataByIndex(GameManager.language);
            icon.material = grayMat;
        }
        else
        {
            levelLabel.text = $"LVL {level}";
            icon.material = icon.defaultMaterial;
        }

        nameLabel.text = ArtifactDataManager.Instance.GetDisplayName(artifactIndex).ToUpper();
        infoLabel.text = ArtifactDataManager.Instance.GetInfo(artifactIndex);

        if(ArtifactDataManager.Instance.GetSelectedArtifactIndex() == artifactIndex)
        {
            equipState.SetActive(true);
        }
        else
        {
            equipState.SetActive(false);
        }

        // Index 4 always shows the always-equip marker and forces the normal equip marker off,
        // even when it is the selected artifact.
        if(index == 4)
        {
            alwaysEquipState.SetActive(true);
            equipState.SetActive(false);
        }
        else
        {
            alwaysEquipState.SetActive(false);
        }

        // The card activates itself here, so a template that starts inactive becomes visible once
        // it is filled in.
        gameObject.SetActive(true);
    } 

    /// <summary>
    /// Reads the level fresh from ArtifactDataManager instead of the cached level property, so the
    /// branch reflects the latest saved state.
    /// </summary>
    public void Interact()
    {
        AudioManager.Instance.Play("event:/UI/Confirm", 0f);

        //if the artifact is unlocked
        if (ArtifactDataManager.Instance.GetArtifactLevel(artifactIndex) >= 1)
        {
            ArtifactInspector.Instance.Initialize(this);
        }
        //the artifact is locked
        else
        {
            // The localized unlock text is used as a format string, with the upper-cased name as
            // argument 0 and the unlock cost as argument 1.
            string tempMsg = string.Format(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.ArtifactUnlock).GetStringDataByIndex(GameManager.language),
                ArtifactDataManager.Instance.GetDisplayName(artifactIndex).ToUpper(), ArtifactDataManager.Instance.GetUnlockCost(artifactIndex));
            GenericPromptData data = new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NewArtifact).GetStringDataByIndex(GameManager.language).ToUpper(),
                tempMsg, null, PopUpColor.VIOLET, ArtifactDataManager.Instance.GetIcon(artifactIndex), ButtonOption.DOUBLE, RequestUnlockArtifact);
            GenericPromptManager.Instance.ShowGenericPromptMenu(data, false);
        }
    }
    /// <summary>
    /// Callback from the purchase prompt; a false choice does nothing. Unlocking needs Medals at
    /// least equal to the cost, for example 50 held against a cost of 50 succeeds and 49 plays the
    /// error sound and shows the not-enough-loot prompt.
    /// </summary>
    private void RequestUnlockArtifact(bool choice)
    {
        if (choice)
        {
            if (LootDataManager.Instance.GetLootQuantity(Loot.Medal) >= ArtifactDataManager.Instance.GetUnlockCost(artifactIndex))
            {
                //allow unlocking
                UnlockArtifact();
            }
            else
            {
                AudioManager.Instance.Play("event:/UI/Error", 0f);

                //show prompt
                GenericPromptData data = new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                 Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.NoLoot).GetStringDataByIndex(GameManager.language), LootDataUtility.Instance.GetLootDisplayName(Loot.Medal), PopUpColor.RED, LootDataUtility.Instance.GetMedalIcon(), ButtonOption.SINGLE, null);
                GenericPromptManager.Instance.ShowGenericPromptMenu(data, false);
            }
        }
    }

    private void UnlockArtifact()
    {
        // The unlock is saved first, then the cost is passed as a negative amount so
        // SaveNewLootData removes that many Medals.
        ArtifactDataManager.Instance.UnlockAndSaveData(artifactIndex);
        LootDataManager.Instance.SaveNewLootData(Loot.Medal, -ArtifactDataManager.Instance.GetUnlockCost(artifactIndex));

        //refresh ui
        Initialize(artifactIndex);
        //display prompt
        GenericPromptData data = new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.Awesome).GetStringDataByIndex(GameManager.language).ToUpper(),
            Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.HeroUnlocked).GetStringDataByIndex(GameManager.language), ArtifactDataManager.Instance.GetDisplayName(artifactIndex), PopUpColor.TEAL, ArtifactDataManager.Instance.GetIcon(artifactIndex), ButtonOption.SINGLE, null);
        GenericPromptManager.Instance.ShowGenericPromptMenu(data, false);
        //if player has unlocked the premium artifact
        if (artifactIndex == 4)
        {
            // Refreshes the special offer one second later through Invoke, which finds the method
            // by its name string, so renaming HidePodBankOffer would silently stop this call.
            Invoke("HidePodBankOffer", 1f);
        }

        AudioManager.Instance.Play("event:/Stingers/Victory", 0f);
    }

    private void HidePodBankOffer()
    {
        PodBankOfferManager.Instance.RefreshSpecialOffer();
    }
}
