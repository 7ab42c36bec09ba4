/*
 * Holds one UI entry for a pod ability, a tech tier or an artifact. One of three setup methods
 * fills it from the matching data source. It exposes the cached id, value and limit that
 * AbilityManager's lookups read, and activating it asks the manager to rebuild the layout.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class AbilityNode : MonoBehaviour
{
    public Image portrait;
    public Text label;

    /// <summary>
    /// Kept so the artifact's value and use limit can be read again from ArtifactDataManager on
    /// every call.
    /// </summary>
    private int artifactIndex;

    private AbilityDB.rowIds abilityID;
    private ArtifactDB.rowIds artifactID;
    private float abilityValue;
    private int abilityLimit;

    private AbilityManager manager;
    public SpriteAtlas portraitAtlas;

    private void OnEnable()
    {
        // Needs manager assigned by a setup method before the node is first enabled.
        manager.RebuildLayout();
    }

    public void SetUpAbilityNode(AbilityManager _manager, CombatCharacter character)
    {
        // Returns before touching anything, leaving the node with a default id and no manager.
        if (character.name == "DummyPod")
        {
            return;
        }

        manager = _manager;
        portrait.sprite = portraitAtlas.GetSprite(character.combatData.name);
        label.text = character.combatData.GetAbilityName();
        abilityID = character.combatData.ability;
        abilityValue = character.combatData.abilityValue;
        abilityLimit = character.combatData.abilityLimit;
    }

    public void SetUpArtifactNode(AbilityManager _manager, int _artifactIndex)
    {
        artifactIndex = _artifactIndex;
        manager = _manager;
        portrait.sprite = ArtifactDataManager.Instance.GetIcon(_artifactIndex);
        label.text = ArtifactDataManager.Instance.GetDisplayName(_artifactIndex);
        artifactID = ArtifactDataManager.Instance.artifactData.stats[_artifactIndex].artifactName;
        abilityValue = ArtifactDataManager.Instance.GetPowerValue(_artifactIndex);
        abilityLimit = ArtifactDataManager.Instance.GetUseLimit(_artifactIndex);
    }

    public void SetUpTechNode(AbilityManager _manager, TechType _techType, int _tier)
    {
        manager = _manager;
        portrait.sprite = TechDataManager.Instance.GetIcon(_tier, _techType);
        abilityID = TechDataManager.Instance.GetAbility(_techType, _tier);
        abilityValue = TechDataManager.Instance.GetAbilityValue(_techType, _tier);
        abilityLimit = TechDataManager.Instance.GetAbilityLimit(_techType, _tier);
        // Tech label text comes from the AbilityDB row in the column chosen by
        // GameManager.language.
        label.text = AbilityDB.Instance.GetRow(abilityID).GetStringDataByIndex(GameManager.language);
    }

    public AbilityDB.rowIds GetAbilityID()
    {
        return abilityID;
    }
    public float GetAbilityValue()
    {
        return abilityValue;
    }
    public int GetAbilityLimit()
    {
        return abilityLimit;
    }

    public ArtifactDB.rowIds GetArtifactID()
    {
        return artifactID;
    }
    public float GetArtifactValue()
    {
        // Read live by index rather than from the cached abilityValue, so changes made in
        // ArtifactDataManager after setup take effect.
        return ArtifactDataManager.Instance.GetPowerValue(artifactIndex);
    }
    public int GetArtifactUseLimit()
    {
        return ArtifactDataManager.Instance.GetUseLimit(artifactIndex);
    }
}
