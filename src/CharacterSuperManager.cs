/*
 * Keeps the super meter of each war pod slot and its super button. A pod's energy (0 to 100) comes
 * in through UpdateSuperRenderer; at 100 the super is charged. ActivateSuper, wired to the slot's
 * button, fires a charged super during the player's turn: it takes control from the aiming pod,
 * gives that pod its turn back (CombatManager.WaitTurn) and calls WarPod.SuperAttack, whose action
 * ends the turn when it is done. Supers are refused while blocked (shots and effects in flight) and
 * for a pod that is hacked.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;

public class CharacterSuperManager : MonoBehaviour
{
    #region SINGLETON PATTERN
    static CharacterSuperManager _instance;

    public static CharacterSuperManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    const float fullEnergy = 100f;

    [Header("Super Buttons (index = war pod slot)")]
    public Button[] superButtons;
    public Image[] superFills;
    public GameObject[] superReadyEffects;
    public GameObject[] hackIcons;

    private float[] energies = new float[0];
    private bool[] hacked = new bool[0];
    private bool isSuperBlocked;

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

    /// <summary>
    /// One meter per war pod slot of the team, all empty and unhacked.
    /// </summary>
    public void InitializeSuperManager()
    {
        int podCount = BattleTeamManager.Instance.warPods.Count;

        energies = new float[podCount];
        hacked = new bool[podCount];
        isSuperBlocked = false;

        RenderAllSupers();
    }

    /// <summary>
    /// Blocks or frees every super button. The caller passes itself; the block is one flag, so the
    /// last call wins (actions block it, the start of a player turn frees it).
    /// </summary>
    public void ToggleSuperBlock(bool isBlocked, object sender)
    {
        isSuperBlocked = isBlocked;
        RenderAllSupers();
    }

    /// <summary>
    /// Shows the pod's new energy; reaching full charge is reported once.
    /// </summary>
    public void UpdateSuperRenderer(float energyAmount, WarPod warPod)
    {
        int podID = BattleTeamManager.Instance.GetPodID(warPod);
        if (podID >= energies.Length)
        {
            return;
        }

        bool wasCharged = energies[podID] >= fullEnergy;
        energies[podID] = energyAmount;

        if (!wasCharged && energies[podID] >= fullEnergy)
        {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnSuperCharged);
        }

        RenderSuper(podID);
    }

    public void SetHack(int podID)
    {
        if (podID >= hacked.Length)
        {
            return;
        }

        hacked[podID] = true;
        RenderSuper(podID);
    }

    public void RemoveHack(int podID)
    {
        if (podID >= hacked.Length)
        {
            return;
        }

        hacked[podID] = false;
        RenderSuper(podID);
    }

    /// <summary>
    /// The super button of a war pod slot.
    /// </summary>
    public void ActivateSuper(int podID)
    {
        if (podID < 0 || podID >= energies.Length)
        {
            return;
        }

        WarPod warPod = BattleTeamManager.Instance.warPods[podID] as WarPod;
        if (warPod == null)
        {
            return;
        }

        if (energies[podID] < fullEnergy)
        {
            AudioManager.Instance.Play("event:/UI/Error");
            GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
                PromptsDB.Instance.GetRow(PromptsDB.rowIds.NoSuper).GetStringDataByIndex(GameManager.language),
                warPod.combatData.GetEntityDisplayName(EntityType.PUFF),
                null, PopUpColor.VIOLET, ButtonOption.SINGLE, null), false);
            return;
        }

        // Only during the player's turn, with nothing in flight, unpaused, and not hacked.
        if (!IsSuperAvailable(podID) || !PlayerController.Instance.isActiveAndReady || Time.timeScale == 0f)
        {
            AudioManager.Instance.Play("event:/UI/Error");
            return;
        }

        PlayerController.Instance.DisableAttack();
        CombatManager.Instance.WaitTurn();

        warPod.SuperAttack();

        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnSuperUsed);
    }

    private bool IsSuperAvailable(int podID)
    {
        return !isSuperBlocked && !hacked[podID] && energies[podID] >= fullEnergy && BattleTeamManager.Instance.warPods[podID] is WarPod;
    }

    private void RenderAllSupers()
    {
        for (int i = 0; i < energies.Length; i++)
        {
            RenderSuper(i);
        }
    }

    private void RenderSuper(int podID)
    {
        if (podID < superFills.Length && superFills[podID])
        {
            superFills[podID].fillAmount = energies[podID] / fullEnergy;
        }

        if (podID < superReadyEffects.Length && superReadyEffects[podID])
        {
            superReadyEffects[podID].SetActive(energies[podID] >= fullEnergy && !hacked[podID]);
        }

        if (podID < hackIcons.Length && hackIcons[podID])
        {
            hackIcons[podID].SetActive(hacked[podID]);
        }

        // An uncharged button stays pressable so it can say the super isn't ready.
        if (podID < superButtons.Length && superButtons[podID])
        {
            superButtons[podID].interactable = !isSuperBlocked && !hacked[podID] && BattleTeamManager.Instance.warPods[podID] is WarPod;
        }
    }
}
