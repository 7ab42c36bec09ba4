/*
 * Runs the coin side of the endless modes: it switches the coin panel on for DominationEndless and
 * MobBossEndless, keeps the coin balance and its label, and shows the new-items banner at each
 * round start. DominanceShop spends coins through UpdateShiftyCoins and, after a confirmed
 * purchase, runs ExecuteBonusEffects. That coroutine blocks supers, announces the bonus and plays
 * its effect through pooled actions driven by one proxy combat character. It then releases supers
 * a second later.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using PathologicalGames;
using System.Collections;
using System.Collections.Generic;

namespace Dominance
{
    // Manages communication between targeter, shop, and battle manager
    public class DominanceManager : MonoBehaviour {

        /// <summary>
        /// Singleton slot filled by the first instance to wake; later copies destroy themselves.
        /// </summary>
        private static DominanceManager _instance;

        [SerializeField] private GameObject shiftyPanel;
        [SerializeField] private Button shiftyButton;
        [SerializeField] private GameObject newItemsBanner;

        /// <summary>
        /// Coin balance; it is never clamped here, so it stays non-negative only because callers
        /// check it before spending.
        /// </summary>
        private int coins;
        [HideInInspector] public int shiftyCoins { get { return coins; } }
        [SerializeField] private Text shiftyCoinsLabel;

        /// <summary>
        /// Set only in SetupDomination; while false, ShowShiftyButton and HideShiftyButton do
        /// nothing.
        /// </summary>
        private bool shiftyEnabled;

        /// <summary>
        /// Acting character handed to every spawned bonus action, since bonuses are not cast by a
        /// team member.
        /// </summary>
        [SerializeField] private CombatCharacter proxyCombatData;
        /// <summary>
        /// Cached yield instructions, reused by every run of ExecuteBonusEffects instead of
        /// allocating one per wait.
        /// </summary>
        private WaitForSeconds executionDelay = new WaitForSeconds(1f);
        private WaitForSeconds superBlockToggleDelay = new WaitForSeconds(1f);

        public static DominanceManager Instance { get { return _instance; } }

        void Awake()
        {
            // satisfy singleton property
            if(_instance == null)
            {
                _instance = this;
            }

            // destroy new instances created if we already have an instance
            else if(_instance != this)
            {
                Destroy(gameObject);
            }
        }



        void OnEnable()
        {
            PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
        }

        void OnDisable()
        {
            PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
        }

        void OnDestroy()
        {
            // Also unsubscribes here, so a duplicate destroyed in Awake drops the handler its
            // OnEnable added.
            PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
        }



        void Start()
        {
            // Deferred by 0.1 s, so SpawnManager's level data is read after the first frame's
            // Start calls.
            Invoke("SetupDomination", 0.1f);
        }


        void SetupDomination()
        {
            // Both endless modes get the coin panel. DominationEndless also plays the tutorial,
            // MobBossEndless only enables the panel, and any other mode hides it and leaves
            // shiftyEnabled false.
            if(SpawnManager.Instance.levelData.gamePlayType == GamePlayType.DominationEndless || SpawnManager.Instance.levelData.gamePlayType == GamePlayType.MobBossEndless)
            {
                shiftyEnabled = true;
                shiftyPanel.SetActive(true);
            }

            if(SpawnManager.Instance.levelData.gamePlayType == GamePlayType.DominationEndless)
            {
                PlayTutorial();
            }
            else if(SpawnManager.Instance.levelData.gamePlayType != GamePlayType.MobBossEndless)
            {
                shiftyPanel.SetActive(false);
            }
            
        }




        void PlayTutorial()
        {
            // Shows the tutorial when the key was never saved or was saved as 0, then stores 1, so
            // it plays once until the key is set back to 0.
            if(!PlayerPrefs.HasKey("DominationTutorial"))
            {
                DialogMenu.Instance.StartDialog("DominationTutorial", DialogLayout.Hidden, DialogInteractionMode.Free, false);
                PlayerPrefs.SetInt("DominationTutorial", 1);
            }
            else if(PlayerPrefs.GetInt("DominationTutorial") == 0)
            {
                DialogMenu.Instance.StartDialog("DominationTutorial", DialogLayout.Hidden, DialogInteractionMode.Free, false);
                PlayerPrefs.SetInt("DominationTutorial", 1);
            }
        }




        void HandlePlayerAction(PlayerAction action, string[] param)
        {
            // The banner appears when a new round starts and disappears once the shop is viewed or
            // total damage is reported; other actions are ignored.
            switch(action)
            {
                case PlayerAction.OnViewDominationShop:
                    ToggleNewItemsBanner(false);
                    break;
                case PlayerAction.OnReportTotalDamage:
                    ToggleNewItemsBanner(false);
                    break;
                case PlayerAction.OnNewRoundStart:
                    ToggleNewItemsBanner(true);
                    break;
            }
        }





        public void ShowShiftyButton()
        {
            if(shiftyEnabled)
            {
                // Refreshes the label before enabling the button, so it shows the current balance.
                shiftyCoinsLabel.text = coins.ToString();
                shiftyButton.interactable = true;
            }
        }

        public void HideShiftyButton()
        {
            if(shiftyEnabled)
            {
                shiftyButton.interactable = false;
            }
        }

        void ToggleNewItemsBanner(bool state)
        {
            newItemsBanner.SetActive(state);
        }

        public void UpdateShiftyCoins(int change)
        {
            // Signed change: DominanceShop.Purchase passes the negative item cost after checking
            // the balance.
            coins += change;
            shiftyCoinsLabel.text = coins.ToString();
        }




        public IEnumerator ExecuteBonusEffects(Bonus b)
        {

            yield return null;

            // Supers stay blocked, keyed to this manager, from here until the final toggle after
            // the switch, including one extra second after the effect is spawned.
            CharacterSuperManager.Instance.ToggleSuperBlock(true, this);


            Debug.Log($"<color=cyan>Activating Bonus: {b}</color>");
            switch(b)
            {

                // Heal the party
                case Bonus.FullHeal:
                AnnounceSkill(SuperDB.rowIds.FullHeal);
                // Most cases call WaitForSuper, wait one second after the announcement, then spawn
                // the pooled effect; ExtraShot, Shield and ClearBlocks skip both and act at once.
                WaitForSuper();
                yield return executionDelay;
                PoolManager.Pools["DominanceBonus"].Spawn("FullHealBonus").GetComponent<CharacterAction>().InitializeAction(proxyCombatData);
                break;


                // Each of your club warriors get an extra shot
                case Bonus.ExtraShot:
                    AnnounceSkill(SuperDB.rowIds.ExtraShot);
                    // Only the first three war pod slots are checked; slots named DummyPod are
                    // skipped, and each real pod gets one more shot.
                    for(int i=0; i<3; i++)
                    {
                        if(BattleTeamManager.Instance.warPods[i].name != "DummyPod") // meaning, there's a war pod on that slot on screen
                        {
                            BattleTeamManager.Instance.warPods[i].combatData.shots++;
                        }
                    }
                    break;

                
                // Full Energy/Stamina for team
                case Bonus.SuperTeam:
                    AnnounceSkill(SuperDB.rowIds.SuperTeam);
                    WaitForSuper();
                    yield return executionDelay;
                    PoolManager.Pools["DominanceBonus"].Spawn("FullEnergyBonus").GetComponent<CharacterAction>().InitializeAction(proxyCombatData);
                    break;

                // Shield
                case Bonus.Shield:
                    AnnounceSkill(SuperDB.rowIds.Shield);
                    PoolManager.Pools["SpecialActions"].Spawn("ShieldBlockAction").GetComponent<CharacterAction>().InitializeAction(proxyCombatData, param: new string[1]{"100"});
                    break;


                // Clears all blocks
                case Bonus.ClearBlocks:
                    AnnounceSkill(SuperDB.rowIds.ClearBlocks);
                    SpawnManager.Instance.ClearGenericBlocks();
                    break;


                // 1337 attack on all spawns
                case Bonus.HackAll:
                    AnnounceSkill(SuperDB.rowIds.Hack1337);
                    WaitForSuper();
                    yield return executionDelay;
                    PoolManager.Pools["Attacks"].Spawn("Hack1337").GetComponent<CharacterAction>().InitializeAction(proxyCombatData, _isSureHit: true);
                    break;


                // Stun all spawns
                case Bonus.StunAll:
                    AnnounceSkill(SuperDB.rowIds.TimeBreak);
                    WaitForSuper();
                    yield return executionDelay;
                    PoolManager.Pools["Attacks"].Spawn("TimeBreak").GetComponent<CharacterAction>().InitializeAction(proxyCombatData, _isSureHit: true);
                    break;


                // Panic all spawns
                case Bonus.PanicAll:
                    AnnounceSkill(SuperDB.rowIds.Chaos);
                    WaitForSuper();
                    yield return executionDelay;
                    PoolManager.Pools["Attacks"].Spawn("Chaos").GetComponent<CharacterAction>().InitializeAction(proxyCombatData, _isSureHit: true);
                    break;


                // Decay all spawns
                case Bonus.DecayAll:
                    AnnounceSkill(SuperDB.rowIds.Pandemic);
                    WaitForSuper();
                    yield return executionDelay;
                    Transform pandemic = PoolManager.Pools["Attacks"].Spawn("Pandemic");
                    Debug.Log("Passing true");
                    pandemic.GetComponent<CharacterAction>().InitializeAction(proxyCombatData, _isSureHit: true);
                    break;


                // Max HP Up for player team
                case Bonus.MaxHpUp:
                    AnnounceSkill(SuperDB.rowIds.MaxHpUp);
                    WaitForSuper();
                    yield return executionDelay;
                    // Raises the cap by maxHpUpValue from BonusData, then sets current health to
                    // the new cap; with 500 total and the default 100, the party ends at 600 of
                    // 600.
                    HealthMeterManager.Instance.UpdateTotalHealth(HealthMeterManager.Instance.GetTotalHealth() + DominanceShop.Instance.bonusData.maxHpUpValue);
                    HealthMeterManager.Instance.UpdateHealth(HealthMeterManager.Instance.GetTotalHealth());
                    PoolManager.Pools["DominanceBonus"].Spawn("FullHealBonus").GetComponent<CharacterAction>().InitializeAction(proxyCombatData);
                    AudioManager.Instance.Play("event:/Combat/Heal");
                    break;
            }

            // Keeps supers blocked for one more second after the effect is spawned, then releases
            // them.
            yield return superBlockToggleDelay;

            CharacterSuperManager.Instance.ToggleSuperBlock(false, this);

        }



        /// <summary>
        /// Shows the bonus's skill banner and plays the super-use sound; every case calls this
        /// first.
        /// </summary>
        void AnnounceSkill(SuperDB.rowIds id)
        {
            SuperAnnouncementManager.Instance.ShowSkillAnnouncement(id);
            AudioManager.Instance.Play("event:/Combat/UseSuper", 4f);
        }



        /// <summary>
        /// Disables player attack and calls the combat and spawn managers' turn methods; used
        /// before the one-second delay in the cases that spawn a super-style action.
        /// </summary>
        void WaitForSuper()
        {
            PlayerController.Instance.DisableAttack();
            CombatManager.Instance.WaitTurn();
            SpawnManager.Instance.SkipCascadeTurn();
        }



    }
}
