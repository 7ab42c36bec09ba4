/*
 * Builds and drives the player's team of war pods in combat. InitializeTeam reads the active party
 * and spawns one pod per spawn point into warPods, or adds the shared dummyPod for an empty slot.
 * It then sets up the health meter, super, abilities, hero cards and draw order, and the other
 * methods here walk warPods, so InitializeTeam has to run before them. A pod's list index is its
 * slot: it matches the spawn point it was created at, sets its base sorting order and is what
 * GetPodID returns. ShuffleTeam moves the pods to a random set of distinct spawn points over about
 * 1.3 seconds, kept in shuffleTargets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.Rendering;
using Google2u;

public class BattleTeamManager : MonoBehaviour
{
    #region SINGLETON PATTERN
    static BattleTeamManager _instance;

    public static BattleTeamManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    public Transform[] spawnPoints;
    public CombatCharacter dummyPod;
    public List<CombatCharacter> warPods;
    public  List<HeroCard> heroCards;

    public Animation anim;

    private List<Transform> shuffleTargets;

    /// <summary>
    /// Keeps the first instance as Instance and destroys the GameObject of any later copy.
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

    /// <summary>
    /// InitializeHealth and InitializeSortingGroup read warPods, so InitializeWarPodGroup has to
    /// run first.
    /// </summary>
    public void InitializeTeam()
    {
        InitializeWarPodGroup();
        InitializeHealth();
        InitializeSuper();
        InitializeAbilities();
        InitializeHeroCard();
        InitializeSortingGroup();
    }

    private void InitializeWarPodGroup()
    {
        PartyData temp = PartyDataManager.Instance.GetActivePartyData();

        // Only the first three names of party0 are copied into a fresh PartyData, so the
        // randomizing step below changes this copy and not the active party data.
        PartyData tempData = new PartyData();
        tempData.SetPartyList(0, new List<string> { temp.party0[0], temp.party0[1], temp.party0[2] });

        if(CombatManager.Instance.levelRule == LevelRule.RandomPod)
            tempData = GetRandomizedParty(tempData);

        warPods = new List<CombatCharacter>(0);

        // The loop walks spawn points, not party entries: names past the last spawn point are
        // ignored, and spawn points past the last name get no entry. Each slot it visits adds
        // exactly one entry, a spawned pod or dummyPod, so warPods[i] below is the pod just added
        // for slot i.
        for (int i = 0; i < spawnPoints.Length; i++)
        {
            if (i < tempData.GetCurrentPartyList().Count)
            {
                string _characterName = tempData.GetCurrentPartyList()[i];
                // An empty name or one containing EMPTYSLOT marks an empty slot.
                if (_characterName != string.Empty && !_characterName.Contains("EMPTYSLOT"))
                {
                    Character podData = CharacterDataManager.Instance.GetCharacterData(_characterName);
                    GameObject go = Instantiate(podData.GetPod(), spawnPoints[i].position, Quaternion.identity);
                    // Parented to its spawn point so it moves with it.
                    go.transform.SetParent(spawnPoints[i]);
                    go.GetComponent<CombatCharacter>().InitializeStats(podData);
                    warPods.Add(go.GetComponent<CombatCharacter>());

                    warPods[i].SetHandicap();
                }
                else
                {
                    // The same dummyPod object is added for every empty slot, so it can appear
                    // more than once in the list.
                    warPods.Add(dummyPod);
                }
            }
        }
    }

    /// <summary>
    /// Replaces the three party names with three distinct unlocked heroes picked at random. With
    /// fewer than three unlocked heroes the party comes back unchanged. The passed object itself is
    /// changed and then returned.
    /// </summary>
    private PartyData GetRandomizedParty(PartyData originalData)
    {
        List<string> unlockPool = CharacterDataManager.Instance.GetListOfUnlockedHeroes();
        if (unlockPool.Count < 3)
            return originalData;
        List<int> indexPicks= new List<int>();
        int pickCount = 0;

        // A repeated index is drawn again, so the loop ends once three different indices are held;
        // e.g. with five unlocked heroes, draws 2, 2, 4, 0 keep 2, 4 and 0.
        while(pickCount < 3)
        {
            int index = Random.Range(0, unlockPool.Count);

            if (indexPicks.Contains(index))
                continue;

            indexPicks.Add(index);
            pickCount++;
        }

        originalData.SetPartyList(0,new List<string> { unlockPool[indexPicks[0]], unlockPool[indexPicks[1]], unlockPool[indexPicks[2]] } );

        return originalData;
    }

    //Dynamically resize health meter
    private void InitializeHealth()
    {
        // Sums hp over every list entry, dummyPod included, e.g. pods with 100, 80 and 120 hp give
        // a meter of 300.
        int totalMaxHp = 0;
        for (int i = 0; i < warPods.Count; i++)
        {
            totalMaxHp += warPods[i].combatData.hp;
        }

        HealthMeterManager.Instance.InitializeHealthMeter(totalMaxHp);
    }

    private void InitializeSuper()
    {
        CharacterSuperManager.Instance.InitializeSuperManager();
    }

    private void InitializeAbilities()
    {
        AbilityManager.Instance.InitializeAbilities();
    }

    private void InitializeHeroCard()
    {
        CombatHeroCardManager.Instance.InitializeHeroCard();
    }

    private void InitializeSortingGroup()
    {
        // Slot i gets order i + 5, so three pods draw at 5, 6 and 7, with later slots on top.
        for (int i = 0; i < warPods.Count; i++)
        {
            warPods[i].GetComponent<SortingGroup>().sortingOrder = i + 5;
        }
    }

    /// <summary>
    /// Raises top to order 10, which is above every base order while there are at most five pods,
    /// and undims it. The other pods go back to their base orders and are dimmed. Pods without a
    /// dimmer only get their order changed.
    /// </summary>
    public void ReorderSortingGroup(CombatCharacter top)
    {
        for (int i = 0; i < warPods.Count; i++)
        {
            if (warPods[i] == top)
            {
                warPods[i].GetComponent<SortingGroup>().sortingOrder = 10;

                if(warPods[i].dimmer)
                warPods[i].dimmer.ToggleDim(false);
            }
            else
            {
                warPods[i].GetComponent<SortingGroup>().sortingOrder = i + 5;

                if(warPods[i].dimmer)
                warPods[i].dimmer.ToggleDim(true);
            }
        }
    }

    public void ToggleAllPodsDim(bool mode)
    {
        for (int i = 0; i < warPods.Count; i++)
        {
            if(warPods[i].dimmer)
            warPods[i].dimmer.ToggleDim(mode);
        }
    }

    public void ResetAllPodRotations()
    {
        for (int i = 0; i < warPods.Count; i++)
        {
            warPods[i].ResetAttachmentRotation();
        }
    }

    /// <summary>
    /// Plays the travel sound and animation, then flips every pod's attachment rotation and fires
    /// its thrusters.
    /// </summary>
    public void PlayTravelFormation()
    {
        AudioManager.Instance.Play("event:/Combat/Lightspeed");
        anim.Play("TravelFormation");

        for (int i = 0; i < warPods.Count; i++)
        {
            warPods[i].InvertAttachmentRotation();
            warPods[i].FireThrusters();
        }
    }

    public void RefreshStatusEffects()
    {
        for (int i = 0; i < warPods.Count; i++)
        {
            warPods[i].RemoveShieldEffect();
        }
    }

    /// <summary>
    /// Gives each pod a spawn point that no other pod got, then starts the move. A draw is retried
    /// until it finds a free spawn point, so there must be at least as many spawn points as pods.
    /// </summary>
    public void ShuffleTeam()
    {
        shuffleTargets = new List<Transform>();

        for (int i = 0; i < warPods.Count; i++)
        {
            // Filled with nulls first so the indices line up with warPods and can be set by index
            // below.
            shuffleTargets.Add(null);
        }

        int temp = 0;

        for (int i = 0; i < warPods.Count; i++)
        {
            bool redundantTarget = false;

            do
            {
                redundantTarget = false;

                temp = Random.Range(0, spawnPoints.Length);

                for (int j = 0; j < shuffleTargets.Count; j++)
                {
                    if (spawnPoints[temp] == shuffleTargets[j])
                    {
                        redundantTarget = true;
                    }
                }
            }

            while (redundantTarget);

            shuffleTargets[i] = spawnPoints[temp];
        }

        // Started by name so the routine can stop itself with StopCoroutine using the same name.
        StartCoroutine("ShuffleTeamRoutine");
    }

    /// <summary>
    /// Each frame moves every pod root toward its target at 3 units per second. It stops once more
    /// than 1.3 seconds have passed, so a pod can travel about 3.9 units in all.
    /// </summary>
    private IEnumerator ShuffleTeamRoutine()
    {
        float time = 0;

        while (true)
        {
            yield return null;

            for (int i = 0; i < warPods.Count; i++)
            {
                warPods[i].root.position = Vector3.MoveTowards(warPods[i].root.position, shuffleTargets[i].position, Time.deltaTime * 3f);
            }

            time += Time.deltaTime;

            if (time > 1.3f)
                StopCoroutine("ShuffleTeamRoutine");
        }
    }

    /// <summary>
    /// Returns the last slot holding c, or 0 when c is not in the list, so a missing pod reads as
    /// slot 0. For the shared dummyPod it gives its last slot.
    /// </summary>
    public int GetPodID(CombatCharacter c)
    {
        int id = 0;

        for (int i = 0; i < warPods.Count; i++)
        {
            if (c == warPods[i])
                id = i;
        }

        return id;
    }

    public void ReviveWarPods()
    {
        for (int i = 0; i < warPods.Count; i++)
        {
            // Unity's null check skips pods that have already been destroyed.
            if(warPods[i])
                warPods[i].Revive();
        }
    }

    public void DestroyWarPods()
    {
        // Clears any turn announcement, destroys every pod still alive, then ends the turn through
        // CombatManager.
        TurnAnnouncerManager.Instance.CancelTurnAnnouncement();
        for (int i = 0; i < warPods.Count; i++)
        {
            if (warPods[i])
                warPods[i].Destroy();
        }
        CombatManager.Instance.EndTurn();
    }
}
