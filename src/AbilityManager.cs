/*
 * Applies the combat bonuses granted by the team's war pod abilities, the selected tech tiers and
 * the selected artifact, and shows which ones fired. InitializeAbilities must run first: it clones
 * one UI node per pod slot and per tech type, plus an optional artifact node, and each node caches
 * the id, value and limit that the lookups read. GetAbilityEffect, GetTechEffect and
 * GetArtifactEffect sum matching values, count activations and reveal the node. The many check
 * methods call them and write the result into pod combat data, the health meter or the player
 * controller. Enemy spawn events from PlayerActionTracker trigger two artifact checks.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using UnityEngine.UI;
using Google2u;

public class AbilityManager : MonoBehaviour
{
    /// <summary>
    /// Prototypes cloned by InitializeAbilities, which deactivates the originals once all clones
    /// exist.
    /// </summary>
    public AbilityNode templateAbilityNode;
    public AbilityNode templateTechNode;
    public AbilityNode templateArtifactNode;

    public RectTransform rootRect;

    /// <summary>
    /// Index i here matches slot i of BattleTeamManager.Instance.warPods. In techNodes, index i
    /// matches (TechType)i. The lookups index slots 0 to 2 directly.
    /// </summary>
    private List<AbilityNode> abilityNodes = new List<AbilityNode>();
    private List<AbilityNode> techNodes = new List<AbilityNode>();
    /// <summary>
    /// Stays null when no artifact is selected; GetArtifactEffect then returns false.
    /// </summary>
    private AbilityNode artifactNode;

    /// <summary>
    /// Per-slot activation counters, parallel to abilityNodes and techNodes. They only grow and are
    /// compared only against a use limit of 1.
    /// </summary>
    private int[] abilityActivations = new int[3];
    private int[] techActivations = new int[3];
    /// <summary>
    /// Counts successful artifact activations against the artifact's use limit: a limit of 2 lets
    /// the first two successful calls through and rejects the third.
    /// </summary>
    private int artifactActivations;

    /// <summary>
    /// Passed as the owner of the shield actions spawned by MiniShieldCheck and
    /// MajoraJunoShieldCheck.
    /// </summary>
    [SerializeField] private CombatCharacter proxyCombatData;

    #region Singleton
    private static AbilityManager _instance;
    public static AbilityManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// The first instance to wake becomes the singleton. Any later copy destroys its own
    /// GameObject, so Instance keeps pointing at the first.
    /// </summary>
    private void Awake()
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
    #endregion

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static event from reaching this
    /// handler while the component is disabled or destroyed.
    /// </summary>
    private void OnEnable()
    {
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
    }

    private void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    /// <summary>
    /// Only OnEnemiesSpawned is acted on. Every spawn wave reruns the Potato and Juno artifact
    /// checks, and each success spends one artifact use.
    /// </summary>
    private void HandlePlayerAction(PlayerAction action, params string[] param)
    {
        switch (action)
        {
            case PlayerAction.OnEnemiesSpawned:
                SuperPotatoArtifactCheck();
                MajoraJunoShieldCheck();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Must run before any effect lookup, because those read abilityNodes and techNodes at indexes
    /// 0 to 2 without checks.
    /// </summary>
    public void InitializeAbilities()
    {
        //Initialize Ability Nodes
        for (int i = 0; i < 3; i++)
        {
            // A clone is added even for a DummyPod slot, left unset, so list indexes keep lining
            // up with warPods slots.
            GameObject temp = GameObject.Instantiate(templateAbilityNode.gameObject, transform);
            abilityNodes.Add(temp.GetComponent<AbilityNode>());

            if (BattleTeamManager.Instance.warPods[i].name != "DummyPod")
            {
                abilityNodes[i].SetUpAbilityNode(this, BattleTeamManager.Instance.warPods[i]);
            }
   
            // Ability nodes start hidden; ShowActiveAbility reveals one the first time its ability
            // takes effect.
            temp.SetActive(false);
        }


        //Initialize Tech Nodes
        for (int i = 0; i < 3; i++)
        {
            GameObject temp = GameObject.Instantiate(templateTechNode.gameObject, transform);
            techNodes.Add(temp.GetComponent<AbilityNode>());

            // Slot i holds the tech for (TechType)i at the player's selected tier, so the first
            // three TechType values define the three tech slots.
            techNodes[i].SetUpTechNode(this, (TechType)i, TechDataManager.Instance.GetSelectedTechTier((TechType)i));
        }

        //Initialize Artifact Node

        if(ArtifactDataManager.Instance.GetSelectedArtifactIndex() > 0)
        {
            // Only a selected artifact index above 0 gets a node.
            GameObject temp = GameObject.Instantiate(templateArtifactNode.gameObject, transform);
            artifactNode = temp.GetComponent<AbilityNode>();

            artifactNode.SetUpArtifactNode(this, ArtifactDataManager.Instance.GetSelectedArtifactIndex());
        }
        else
        {
            artifactNode = null;
        }

        // Templates are disabled only after every clone exists, so each clone starts in whatever
        // active state its template had when cloned.
        templateAbilityNode.gameObject.SetActive(false);
        templateTechNode.gameObject.SetActive(false);
        templateArtifactNode.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sums the value of every non-dummy slot whose ability matches, so two pods with value 5 give
    /// 10 and true. Each matching slot counts an activation and is shown, which is why calling any
    /// ability check spends a one-time ability. Returns false with value 0 under the NoAbilities
    /// rule, when nothing matches, or when the sum is not positive.
    /// </summary>
    public bool GetAbilityEffect(AbilityDB.rowIds _ability, out float _abilityValue)
    {
        _abilityValue = 0f;

        //Check if ability role abolished
        if(CombatManager.Instance.levelRule == LevelRule.NoAbilities)
        {
            return false;
        }

        for (int i = 0; i < 3; i++)
        {
            if(abilityNodes[i].GetAbilityID() == _ability && BattleTeamManager.Instance.warPods[i].name != "DummyPod")
            {
                // Only a limit of exactly 1 is enforced: once that slot has fired it is skipped,
                // while any other limit lets it fire on every call.
                if(abilityNodes[i].GetAbilityLimit()==1 && abilityActivations[i]==1)
                {
                    //Ability has one-time limit and has already been used
                    continue;
                }
                _abilityValue += abilityNodes[i].GetAbilityValue();
                abilityActivations[i]++;
                ShowActiveAbility(i);
            }
        }

        if (_abilityValue > 0f)
        {
            //Has effect
            return true;
        }

        return false;
    }

    /// <summary>
    /// Activating the node runs its OnEnable, which rebuilds the layout under rootRect.
    /// </summary>
    public void ShowActiveAbility(int index)
    {
        abilityNodes[index].gameObject.SetActive(true);
    }

    /// <summary>
    /// Works like GetAbilityEffect over the three tech slots, without a level rule or dummy check.
    /// When valueIsTriggerChance is true, the node's value is a percent chance. With value 30, a
    /// roll from Random.Range(0, 100) above 30 fails. On success, the 30 itself is added to the
    /// result.
    /// </summary>
    public bool GetTechEffect(AbilityDB.rowIds _ability, out float _abilityValue, bool? valueIsTriggerChance = false)
    {
        _abilityValue = 0f;

        for (int i = 0; i < 3; i++)
        {
            if (techNodes[i].GetAbilityID() == _ability)
            {
                if (techNodes[i].GetAbilityLimit() == 1 && techActivations[i] == 1)
                {
                    //Ability has one-time limit and has already been used
                    continue;
                }

                if(valueIsTriggerChance == true)
                {
                    // A failed roll returns false at once, so later matching slots are not rolled
                    // and any value already summed is dropped.
                    if (Random.Range(0f, 100f) > techNodes[i].GetAbilityValue())
                    {
                        //Ability Failed chance roll
                        return false;
                    }
                }
                

                _abilityValue += techNodes[i].GetAbilityValue();
                techActivations[i]++;
                ShowActiveTech(i);
            }
        }

        if (_abilityValue > 0f)
        {
            //Has effect
            return true;
        }

        return false;
    }

    public void ShowActiveTech(int index)
    {
        techNodes[index].gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike the other lookups, the counter is checked against the full use limit. The value and
    /// limit are read live from ArtifactDataManager through the node, not cached. Returns false
    /// with value 0 when there is no artifact node, under the NoArtifact rule, when the id differs,
    /// once the limit is reached, or when the chance roll fails.
    /// </summary>
    public bool GetArtifactEffect(ArtifactDB.rowIds _artifactID, out float _abilityValue, bool? valueIsTriggerChance = false)
    {
        _abilityValue = 0f;

        //Check if ability line exists
        if(artifactNode == null)
        {                
            return false;
        }

        Debug.Log(string.Format("Artifact:{0} \n Exist: {1} \n Activations: {2} \n Value: {3}", _artifactID, artifactNode, artifactActivations, artifactNode.GetArtifactValue()));

        //Check if ability role abolished
        if (CombatManager.Instance.levelRule == LevelRule.NoArtifact)
        {
            Debug.Log("Rule ban artifact");
            return false;
        }

        //Check if there is Artifact to get data from
        if (artifactNode == null)
        {
            Debug.Log("No Artifact node");
            return false;
        }

        //Check if requested Artifact matches
        if (artifactNode.GetArtifactID() != _artifactID)
        {
            Debug.Log("Artifact ID Not Matched");
            return false;
        }

        //Check if Artifacta has met use limit
        if (artifactActivations >= artifactNode.GetArtifactUseLimit())
        {
            //Artifact has reached its use limit
            Debug.Log("Invalid artifact usage");
            return false;
        }

        // Same percent roll as GetTechEffect; a failed roll returns before the use is counted.
        if (valueIsTriggerChance == true)
        {
            if (Random.Range(0f, 100f) > artifactNode.GetArtifactValue())
            {
                //Ability Failed chance roll
                Debug.Log("Artifact active chance failed");
                return false;
            }
        }

        // The use is counted and the node shown before the value is tested. An artifact whose
        // value is zero therefore spends a use and still returns false.
        _abilityValue += artifactNode.GetArtifactValue();
        artifactActivations++;
        ShowActiveArtifact();

        if (_abilityValue > 0f)
        {
            //Has effect
            Debug.Log("Artifact Activate Successfully");
            return true;
        }

        Debug.Log("Artifact value below or equal to zero");

        return false;
    }

    public void ShowActiveArtifact()
    {
        artifactNode.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called from each node's OnEnable so a newly shown node is laid out at once rather than on
    /// the next layout pass.
    /// </summary>
    public void RebuildLayout()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(rootRect);
    }

    /// <summary>
    /// Raises max health by a percent of the current total. A total of 200 with value 10 gives 200
    /// + 20 = 220, which is floored and passed to InitializeHealthMeter.
    /// </summary>
    public void CheerleaderAbilityCheck()
    {
        //Check if any warpod had the Cheerleader ability and get it's value
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.CHEERLEADER, out abilityValue))
        {
            float currentMaxHealth = HealthMeterManager.Instance.GetTotalHealth();
            currentMaxHealth += currentMaxHealth * (abilityValue/100f);
            HealthMeterManager.Instance.InitializeHealthMeter(Mathf.FloorToInt(currentMaxHealth));
        }
    }

    /// <summary>
    /// The health gate runs before the lookup, so at 50 percent health or more no activation is
    /// spent. Each pod gains at least 1: power 7 with value 10 gives floor(0.7) = 0, raised to 1,
    /// so power becomes 8.
    /// </summary>
    public void BattleThemeAbilityCheck()
    {
        if(HealthMeterManager.Instance.GetCurrentHealthPercentage() >= 50f)
        {
            //Platoon is not eligible for bonus
            return;
        }

        float abilityValue;
        if (AbilityManager.Instance.GetAbilityEffect(AbilityDB.rowIds.BATTLETHEME, out abilityValue))
        {
            //Battle Theme value is percentage increase, not direct increase
            for (int i = 0; i < 3; i++)
            {
                int increaseValue = Mathf.FloorToInt( BattleTeamManager.Instance.warPods[i].combatData.power * (abilityValue / 100f));
                if (increaseValue < 1)
                {
                    increaseValue = 1;
                }
                BattleTeamManager.Instance.warPods[i].combatData.power += increaseValue;
            }
        }
    }

    /// <summary>
    /// Adds the summed value flatly to one resist on all three pods. The burn, cryo, acid, stasis,
    /// hack, decay and panic checks below follow the same pattern.
    /// </summary>
    public void ShockProofAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.SHOCKPROOF, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.shockResist += abilityValue;
            }
        }
    }

    public void BurnProofAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.BURNPROOF, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.burnResist += abilityValue;
            }
        }
    }

    public void CryoProofAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.CRYOPROOF, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.cryoResist += abilityValue;
            }
        }
    }

    public void AcidProofAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.ACIDPROOF, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.acidResist += abilityValue;
            }
        }
    }

    public void FreeFlowAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.FREEFLOW, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.stasisResist += abilityValue;
            }
        }
    }

    public void AntiVirusAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.ANTIVIRUS, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.hackResist += abilityValue;
            }
        }
    }

    public void MaintenanceAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.MAINTENANCE, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.decayResist += abilityValue;
            }
        }
    }

    public void TranquilityAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.TRANQUILITY, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.panicResist += abilityValue;
            }
        }
    }

    /// <summary>
    /// Turns the value into a multiplier and rounds up. Value 25 gives 1.25, so power 10 becomes
    /// ceil(12.5) = 13.
    /// </summary>
    public void MarksmanAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.MARKSMAN, out abilityValue))
        {
            //Power Multipler
            abilityValue = (abilityValue / 100f)+1f;
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.power = Mathf.CeilToInt(abilityValue*BattleTeamManager.Instance.warPods[i].combatData.power);
            }
        }
    }

    /// <summary>
    /// Uses the same below-half-health gate as BattleThemeAbilityCheck. superValue is scaled and
    /// rounded up: 5 with value 20 becomes ceil(6.0) = 6.
    /// </summary>
    public void SuperheroAbilityCheck()
    {
        if (HealthMeterManager.Instance.GetCurrentHealthPercentage() >= 50f)
        {
            //Platoon is not eligible for bonus
            return;
        }

        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.SUPERHERO, out abilityValue))
        {
            //Power Multipler
            abilityValue = (abilityValue / 100f)+1f;
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.superValue = Mathf.Ceil(BattleTeamManager.Instance.warPods[i].combatData.superValue * abilityValue);
            }
        }
    }

    public void BouncerAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.BOUNCER, out abilityValue))
        {
            // The summed value is floored to a whole bounce count, so 2.9 gives 2 extra bounces.
            PlayerController.Instance.SetExtraBounces(Mathf.FloorToInt(abilityValue));
        }
    }

    /// <summary>
    /// Gated like BattleThemeAbilityCheck before any activation is spent. The value is floored
    /// before it is added, so 2.5 adds 2 defense to each pod.
    /// </summary>
    public void ToughGuyAbilityCheck()
    {
        if (HealthMeterManager.Instance.GetCurrentHealthPercentage() >= 50f)
        {
            //Platoon is not eligible for bonus
            return;
        }

        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.TOUGHGUY, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.defense += Mathf.FloorToInt(abilityValue);
            }
        }
    }

    /// <summary>
    /// Same gate and flooring as ToughGuyAbilityCheck, applied to shots.
    /// </summary>
    public void SupplierAbilityCheck()
    {
        if (HealthMeterManager.Instance.GetCurrentHealthPercentage() >= 50f)
        {
            //Platoon is not eligible for bonus
            return;
        }

        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.SUPPLIER, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.shots += Mathf.FloorToInt(abilityValue);
            }
        }
    }

    public void SuperchargerAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.SUPERCHARGER, out abilityValue))
        {
            //Charger value is percentage increase, not direct increase
            abilityValue = (abilityValue / 100f)+1f;
            PlayerController.Instance.SetEnergyMultiplier(abilityValue);
        }
    }

    /// <summary>
    /// Counts purple pods other than Shade, adding the floored value for each one. The total goes
    /// to every pod named Shade. Value 3 with two other purple pods adds 6.
    /// </summary>
    public void PartnerAbilityCheck()
    {
        int increaseAmount = 0;

        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.PARTNER, out abilityValue))
        {
            //First pass to check how many purple warpods are in team
            for (int i = 0; i < 3; i++)
            {
                if(BattleTeamManager.Instance.warPods[i].combatData.colorType == ColorType.Purple && BattleTeamManager.Instance.warPods[i].combatData.name != "Shade")
                {
                    increaseAmount += Mathf.FloorToInt(abilityValue);
                }
            }

            //Second pass to add to shades power
            for (int i = 0; i < 3; i++)
            {
                if (BattleTeamManager.Instance.warPods[i].combatData.name == "Shade")
                {
                    BattleTeamManager.Instance.warPods[i].combatData.power += increaseAmount;
                }
            }

        }
    }

    /// <summary>
    /// Same two-pass scheme as PartnerAbilityCheck, with red pods feeding pods named Duke.
    /// </summary>
    public void LegionAbilityCheck()
    {
        int increaseAmount = 0;

        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.LEGION, out abilityValue))
        {
            //First pass to check how many red warpods are in team
            for (int i = 0; i < 3; i++)
            {
                if (BattleTeamManager.Instance.warPods[i].combatData.colorType == ColorType.Red && BattleTeamManager.Instance.warPods[i].combatData.name != "Duke")
                {
                    increaseAmount += Mathf.FloorToInt(abilityValue);
                }
            }

            //Second pass to add to dukes power
            for (int i = 0; i < 3; i++)
            {
                if (BattleTeamManager.Instance.warPods[i].combatData.name == "Duke")
                {
                    BattleTeamManager.Instance.warPods[i].combatData.power += increaseAmount;
                }
            }

        }
    }

    public void RebelAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.REBEL, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.stasisResist += abilityValue;
                BattleTeamManager.Instance.warPods[i].combatData.decayResist += abilityValue;
                BattleTeamManager.Instance.warPods[i].combatData.panicResist += abilityValue;
                BattleTeamManager.Instance.warPods[i].combatData.hackResist += abilityValue;
            }
        }
    }

    /// <summary>
    /// Only pods whose own ability is VAMPIRIC receive the floored total, and it overwrites rather
    /// than adds. Two such pods with value 5 each both get 10.
    /// </summary>
    public void VampiricAbilityCheck()
    {
        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.VAMPIRIC, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                if (BattleTeamManager.Instance.warPods[i].combatData.ability == AbilityDB.rowIds.VAMPIRIC)
                {
                    BattleTeamManager.Instance.warPods[i].combatData.vampiric = Mathf.FloorToInt(abilityValue);
                }
            }
        }
    }

    /// <summary>
    /// Returns the summed value, or 0 when the ability is missing, banned by the level rule, or
    /// already spent.
    /// </summary>
    public float AntibioticsCheck()
    {
        float returnValue = 0f;

        float abilityValue;
        if (Instance.GetAbilityEffect(AbilityDB.rowIds.ANTIBIOTICS, out abilityValue))
        {
            returnValue += abilityValue;
        }

        return returnValue;
    }

    public void MaxHPUpCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.MAXHPUP, out abilityValue))
        {
            float currentMaxHealth = HealthMeterManager.Instance.GetTotalHealth();
            // Tech bonus is a flat add to max health, unlike the percent used by
            // CheerleaderAbilityCheck.
            currentMaxHealth += abilityValue;
            HealthMeterManager.Instance.InitializeHealthMeter(Mathf.FloorToInt(currentMaxHealth));
        }
    }

    public void AttackUpCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.ATTACKUP, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.power += Mathf.FloorToInt(abilityValue);
            }
        }
    }

    /// <summary>
    /// Returns only whether the EXTRABOOM chance roll succeeded; the summed value is not used.
    /// </summary>
    public bool ExtraBoomBlockCheck()
    {
        print("CHECKING BOOM");
        bool blocked = false;

        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.EXTRABOOM, out abilityValue,true))
        {
                blocked = true;
            print("GOT BOOM");
        }

        return blocked;
    }

    public bool ExtraLifeBlockCheck()
    {
        bool blocked = false;

        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.EXTRALIFE, out abilityValue,true))
        {
            blocked = true;
        }

        return blocked;
    }

    public void BurnResistCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.BURNRESIST, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.burnResist += abilityValue;
            }
        }
    }

    public void CryoResistCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.CRYORESIST, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.cryoResist += abilityValue;
            }
        }
    }

    public void ShockResistCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.SHOCKRESIST, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.shockResist += abilityValue;
            }
        }
    }

    public void AcidResistCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.ACIDRESIST, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.acidResist += abilityValue;
            }
        }
    }

    public void StasisResistCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.STASISRESIST, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.stasisResist += abilityValue;
            }
        }
    }

    public void DecayResistCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.DECAYRESIST, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.decayResist += abilityValue;
            }
        }
    }

    public void HackResistCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.HACKRESIST, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.hackResist += abilityValue;
            }
        }
    }

    public void PanicResistCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.PANICRESIST, out abilityValue))
        {
            for (int i = 0; i < 3; i++)
            {
                BattleTeamManager.Instance.warPods[i].combatData.panicResist += abilityValue;
            }
        }
    }

    /// <summary>
    /// Rolls separately for each enemy in the spawn list, and each hit counts a tech activation, so
    /// a one-time EBOMB stops after its first hit.
    /// </summary>
    public void EBOMBCheck()
    {
        foreach (CombatCharacter enemy in SpawnManager.Instance.enemyList)
        {
            float abilityValue;
            bool hit = Instance.GetTechEffect(AbilityDB.rowIds.EBOMB, out abilityValue, true);
            if (hit)
            {
                enemy.SetStatusEffect(StatusEffect.HACK);
            }
        }
    }

    public void MiniShieldCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.MINISHIELD, out abilityValue, true))
        {
            // Spawns a pooled ShieldBlockAction owned by proxyCombatData and passes the fixed
            // argument string 50.
            GameObject shield = PoolManager.Pools["SpecialActions"].Spawn("ShieldBlockAction").gameObject;
            shield.GetComponent<CharacterAction>().InitializeAction(proxyCombatData, 0, ActionTarget.DEFAULT, false, "50");

        }

    }

    public bool CriticalHitCheck()
    {
        float abilityValue;
        if (Instance.GetTechEffect(AbilityDB.rowIds.CRITICALHIT, out abilityValue,true))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Percent max-health boost with the same arithmetic as CheerleaderAbilityCheck; it runs on
    /// each enemy spawn event until the artifact's uses run out.
    /// </summary>
    public void SuperPotatoArtifactCheck()
    {
        float abilityValue;
        if (Instance.GetArtifactEffect(ArtifactDB.rowIds.Potato, out abilityValue))
        {
            Debug.Log("Super Potato HP Boost Applied!");
            float currentMaxHealth = HealthMeterManager.Instance.GetTotalHealth();
            currentMaxHealth += currentMaxHealth * (abilityValue / 100f);
            HealthMeterManager.Instance.InitializeHealthMeter(Mathf.FloorToInt(currentMaxHealth));
        }
    }

    /// <summary>
    /// Rolls once per enemy. On a hit, a random NegativeStatusEffect name is parsed into
    /// StatusEffect, so every NegativeStatusEffect name must also exist in StatusEffect or
    /// Enum.Parse throws.
    /// </summary>
    public void IPMArtifactCheck()
    {
        string[] Statuses = System.Enum.GetNames(typeof(NegativeStatusEffect));

        foreach (CombatCharacter enemy in SpawnManager.Instance.enemyList)
        {
            float abilityValue;
            bool hit = Instance.GetArtifactEffect(ArtifactDB.rowIds.IPM, out abilityValue, true);
            if (hit)
            {
                string StatusToApply = Statuses[Random.Range(0, Statuses.Length)];
                StatusEffect statusEffect = (StatusEffect)System.Enum.Parse(typeof(StatusEffect), StatusToApply);
                enemy.SetStatusEffect(statusEffect);
            }
        }
    }

    public bool SbammuzStarCheck()
    {
        float abilityValue;
        if (Instance.GetArtifactEffect(ArtifactDB.rowIds.SbammuzStar, out abilityValue, true))
        {
            return true;
        }

        return false;
    }

    public void MajoraJunoShieldCheck()
    {
        Debug.Log("Checking Juno");
        float abilityValue;
        // Same pooled shield as MiniShieldCheck, but the argument string is the artifact value.
        if (Instance.GetArtifactEffect(ArtifactDB.rowIds.MajoraJunoShield, out abilityValue))
        {
            Debug.Log(string.Format("Juno result:{0}", abilityValue));
            GameObject shield = PoolManager.Pools["SpecialActions"].Spawn("ShieldBlockAction").gameObject;
            shield.GetComponent<CharacterAction>().InitializeAction(proxyCombatData, 0, ActionTarget.DEFAULT, false, abilityValue.ToString());
        }
    }

    public void CrishiniriteCheck()
    {
        Debug.Log("Checking Crishinirite");
        float abilityValue;
        if (Instance.GetArtifactEffect(ArtifactDB.rowIds.Crishinirite, out abilityValue))
        {
            Debug.Log(string.Format("Crishine result:{0}", abilityValue));
            // The value is rounded up before being passed, so 2.1 becomes 3.
            HealthMeterManager.Instance.UpdateHealth(Mathf.CeilToInt(abilityValue));
        }
    }
}
