/*
 * Turns gameplay notifications from PlayerActionTracker.OnPlayerAction into Unity Analytics custom
 * events and PlayFab statistics sent through cloud script. One instance subscribes a second after
 * being enabled and routes each action, with its string parameters, through PlayerEvent.
 * PlayerEvent then sends an event directly, bumps a statistic through UpdateStatistics, or adds to
 * the damage tally. Damage reports build up in turns and averageDamage until a victory or defeat
 * page sends them as one average and clears them. On menu load, a check that passes at most once
 * every 24 hours sends gold, crystal and loot holdings as bucketed ranges.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using System;
using PlayFab;
using PlayFab.ClientModels;

public class AnalyticsManager : MonoBehaviour
{
    //Singleton
    private static AnalyticsManager _instance;
    /// <summary>
    /// Holds the first instance that ran Awake; any later copy destroys its own GameObject.
    /// </summary>
    public static AnalyticsManager Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Number of damage reports added since the last average was sent; reset to 0 after each
    /// report.
    /// </summary>
    int turns = 0;
    /// <summary>
    /// Holds the running sum of damage while turns counts up, and becomes the average only inside
    /// ReportAverageDamage before being reset.
    /// </summary>
    int averageDamage = 0;

    private void Awake()
    {
        //Singleton Setup
        if (_instance == null)
        {
            _instance = this;
        }

        // Runs even when the first check just assigned the instance, so the instance that won is
        // not affected; only a second copy reaches Destroy.
        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
        // Subscription is delayed by one second instead of done at once.
        Invoke("SubscribeToEvents", 1);
    }

    void OnDisable()
    {
        // Cancelling the pending call keeps a disable within that first second from subscribing
        // afterwards. Removing a handler that was never added is a no-op for C# events, so
        // UnsubscribeToEvents is safe either way.
        CancelInvoke("SubscribeToEvents");
        UnsubscribeToEvents();
    }

    void SubscribeToEvents()
    {
        PlayerActionTracker.OnPlayerAction += PlayerEvent;
    }

    void UnsubscribeToEvents()
    {
        PlayerActionTracker.OnPlayerAction -= PlayerEvent;
    }

    /// <summary>
    /// Each case reads its values from param by fixed position without checking length, so the
    /// sender must supply at least as many strings as the case indexes; numeric cases use
    /// int.Parse, which throws on text that is not an integer. Actions with empty cases are
    /// received but send nothing.
    /// </summary>
    void PlayerEvent(PlayerAction action, params string[] param)
    {
        switch (action)
        {
            case PlayerAction.OnHeroLevelUp:
                break;
            case PlayerAction.OnHeroRankUp:
                    Analytics.CustomEvent("onRankUp", new Dictionary<string, object>
                    {
                        { "Rank Up",param[0] }
                    });
                break;
            case PlayerAction.OnPlayerProgress:
                // param[0] must be an integer string such as "12"; the value goes to the
                // PlayerProgress statistic as given.
                UpdateStatistics("PlayerProgress", int.Parse(param[0]));
                break;

            case PlayerAction.OnUnlockHero:
                Analytics.CustomEvent("onUnlockHero", new Dictionary<string, object>
                {
                    { "unlocked",param[0] }
                });
                break;

            case PlayerAction.OnInspectPurchasable:
                // param[0] picks the event key, and Crystal and Coin read param[1] while Chest
                // reads param[2]. Any other value sends nothing.
                switch (param[0])
                {
                    case "Crystal":
                        Analytics.CustomEvent("onInspectPurchasable", new Dictionary<string, object>
                        {
                            { "crystalIAP",param[1] }
                        });
                        break;
                    case "Coin":
                        Analytics.CustomEvent("onInspectPurchasable", new Dictionary<string, object>
                        {
                            { "coinIAP",param[1] }
                        });
                        break;
                    case "Chest":
                        Analytics.CustomEvent("onInspectPurchasable", new Dictionary<string, object>
                        {
                            { "chest",param[2] }
                        });
                        break;
                }
                break;

            case PlayerAction.OnPurchaseItem:
                // Both the key and the value come from the caller, so each purchase event carries
                // one pair named by param[0].
                Analytics.CustomEvent("onPurchaseItem", new Dictionary<string, object>
                {
                    { param[0],param[1] }
                });
                break;

            case PlayerAction.OnViewCommunity:
                // Sends a value of 1 per view; how the statistic combines repeated values is
                // decided by the cloud script, not here.
                UpdateStatistics("CommunityViews", 1);
                break;

            case PlayerAction.OnViewVictoryPage:
                // Sends the average damage for the match that just ended and clears the tally for
                // the next one.
                ReportAverageDamage();
                break;

            case PlayerAction.OnViewDefeatPage:
                Analytics.CustomEvent("onDefeat", new Dictionary<string, object>
                {
                     { "levelLost",param[0] }
                });
                // On defeat the level event is sent first, then the damage average, then a
                // GamesLost value of 1.
                ReportAverageDamage();
                UpdateStatistics("GamesLost", 1);
                break;

            case PlayerAction.OnRevive:
                Analytics.CustomEvent("onRevive", new Dictionary<string, object>
                {
                     { "level",param[0] }
                });
                break;

            case PlayerAction.OnEarnStar:
                UpdateStatistics("Stars",int.Parse(param[0]));
                break;

            case PlayerAction.OnDeployForCombat:
                // Events are sent only once player progress has reached the threshold in
                // GameSettings; below it the deployment goes unrecorded. Each of the three
                // combatants is sent as a separate event, so param needs at least three entries.
                if (PlayerDataManager.Instance.GetPlayerProgress() >= GameSettings.sendAnalyticsAfterProgress)
                {
                    Analytics.CustomEvent("onDeployForCombat", new Dictionary<string, object>
                    {
                        { "combatant", param[0] }
                    });
                    Analytics.CustomEvent("onDeployForCombat", new Dictionary<string, object>
                    {
                        { "combatant", param[1] }
                    });
                    Analytics.CustomEvent("onDeployForCombat", new Dictionary<string, object>
                    {
                        { "combatant", param[2] }
                    });
                }
                break;

            case PlayerAction.OnDeployForMission:
                // The same progress gate applies here. Three unit events are followed by a fourth
                // that carries the active mission's name from MissionDetailsManager.
                if (PlayerDataManager.Instance.GetPlayerProgress() >= GameSettings.sendAnalyticsAfterProgress)
                {
                    Analytics.CustomEvent("onDeployForMission", new Dictionary<string, object>
                    {
                        { "missionUnit", param[0] }
                    });
                    Analytics.CustomEvent("onDeployForMission", new Dictionary<string, object>
                    {
                        { "missionUnit", param[1] }
                    });
                    Analytics.CustomEvent("onDeployForMission", new Dictionary<string, object>
                    {
                        { "missionUnit", param[2] }
                    });
                    Analytics.CustomEvent("onDeployForMission", new Dictionary<string, object>
                    {
                        { "mission", MissionDetailsManager.Instance.activeMissionData.missionName.ToString() }
                    });
                }
                break;

            case PlayerAction.OnQuickLoot:
                break;

            case PlayerAction.OnFullMissionTeamSelect:

                break;

            case PlayerAction.OnLoadedMenuScene:
                // Throttles the resource report to once a day of wall-clock time: if the last
                // report was at 09:00 and the menu loads at 08:59 the next day, TotalHours is
                // about 23.98 and nothing is sent. The new timestamp is saved only after a report
                // goes out.
                var timeSinceLastEvent = System.DateTime.Now - PlayerDataManager.Instance.GetLastDailyAnalyticsEvent();
                if (timeSinceLastEvent.TotalHours >= 24)
                {
                    SendResourceReport();
                    PlayerDataManager.Instance.SaveDailyAnalyticsEvent(System.DateTime.Now);
                }
                break;

            case PlayerAction.OnLoadedCombatScene:

                break;

            case PlayerAction.OnReportTotalDamage:
                // Each report adds one turn's damage to the running sum.
                RecordTotalDamages(int.Parse(param[0]));
                break;

            case PlayerAction.OnViewDailyTasksMenu:
                break;

            case PlayerAction.OnCompleteTask:
                break;

            case PlayerAction.OnViewAds:
                UpdateStatistics("AdViews", 1);
                break;

            case PlayerAction.OnDismissAssignHeroPage:

                break;

            case PlayerAction.OnViewSpecialEventMenu:

                break;

            case PlayerAction.OnViewGenericPrompt:

                break;

            case PlayerAction.OnDismissGenericPrompt:

                break;
        }
    }

    /// <summary>
    /// Buckets a gold or crystal amount using exclusive upper bounds. For example, 4999 gives "1k -
    /// 5k", 5000 gives "5k - 10k", and any negative value falls into "&lt;1k".
    /// </summary>
    private string GetResourceReportRange(int quantity)
    {
        string returnString="0";
        //Return Crystal and Gold range
        if(quantity < 1000)
        {
            returnString = "<1k";
        }else if (quantity < 5000)
        {
            returnString = "1k - 5k";
        }
        else if (quantity < 10000)
        {
            returnString = "5k - 10k";
        }
        else if (quantity < 20000)
        {
            returnString = "10k - 20k";
        }
        else if (quantity < 50000)
        {
            returnString = "20k - 50k";
        }
        else if (quantity < 100000)
        {
            returnString = "50k - 100k";
        }
        else
        {
            returnString = ">100k";
        }

        return returnString;
    }

    /// <summary>
    /// Buckets a loot count on a finer scale than resources, again with exclusive upper bounds. For
    /// example, 9 gives "5 - 9", 10 gives "10 - 24", and 10000 or more gives "&gt;10k".
    /// </summary>
    private string GetLootReportRange(int quantity)
    {
        string returnString = "0";
        //Return loot quantity range
        if (quantity < 5)
        {
            returnString = "<5";
        }
        else if (quantity < 10)
        {
            returnString = "5 - 9";
        }
        else if (quantity < 25)
        {
            returnString = "10 - 24";
        }
        else if (quantity < 50)
        {
            returnString = "25 - 49";
        }
        else if (quantity < 100)
        {
            returnString = "50 - 99";
        }
        else if (quantity < 200)
        {
            returnString = "100 - 199";
        }
        else if (quantity < 500)
        {
            returnString = "200 - 499";
        }
        else if(quantity < 1000)
        {
            returnString = "500 - 999";
        }
        else if (quantity < 5000)
        {
            returnString = "1k - 5k";
        }
        else if (quantity < 10000)
        {
            returnString = "5k - 10k";
        }
        else
        {
            returnString = ">10k";
        }

        return returnString;
    }

    /// <summary>
    /// Adds without any cap, so a very long match with large values could overflow int.
    /// </summary>
    private void RecordTotalDamages(int totalDamageThisTurn)
    {
        averageDamage += totalDamageThisTurn;
        turns++;
    }

    /// <summary>
    /// Integer division turns the sum into an average, so reports of 250, 300 and 100 give 650 / 3
    /// = 216. When turns is 0 nothing happens, which also avoids dividing by zero.
    /// </summary>
    private void ReportAverageDamage()
    {
        if (turns > 0)
        {
            averageDamage /= turns;

            // With no network or no PlayFab login the average is not sent, but the tally is still
            // cleared below, so that match's damage is dropped.
            if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
            {
                ExecuteCloudScriptRequest statsRequest = new ExecuteCloudScriptRequest
                {
                    FunctionName = "ReportAverageDamage",
                    FunctionParameter = new
                    {
                        AverageDamage = averageDamage,
                    },
                };
                // Both callbacks only log, yellow for the cloud script's return value and red for
                // error details; a failure is not retried.
                PlayFabClientAPI.ExecuteCloudScript(statsRequest, result =>
                {
                    Debug.Log(string.Format("<color=yellow>{0}</color>", result.FunctionResult));
                },
                error =>
                {
                    Debug.Log(string.Format("<color=red>{0}</color>", error.ErrorDetails));
                },
                null,
                null);
            }
            // Clearing after the send request means the next match starts from zero whether or not
            // the request succeeds.
            averageDamage = 0;
            turns = 0;
        }
    }

    void SendResourceReport()
    {
        // Exact gold, crystal and medal counts go to PlayFab as statistics, while Unity Analytics
        // gets only the bucketed ranges below.
        UpdateStatistics("Hex Coins", PlayerDataManager.Instance.GetPlayerGold());
        UpdateStatistics("Hex Crystals", PlayerDataManager.Instance.GetPlayerCrystal());
        UpdateStatistics("Medals", LootDataManager.Instance.GetLootQuantity(Loot.Medal));



        // Gold and crystal are read again here instead of being reused from the statistic calls,
        // so both reads must return the same values for the two reports to agree.
        Analytics.CustomEvent("onReportResources", new Dictionary<string, object>
                {
                    { "hexCoin",GetResourceReportRange(PlayerDataManager.Instance.GetPlayerGold())},
                    { "hexCrystal",GetResourceReportRange(PlayerDataManager.Instance.GetPlayerCrystal())}

                });

        //Separate loot into several analytics events due to limited # of parameters
        //part 1
        Analytics.CustomEvent("onReportLoot", new Dictionary<string, object>
                {
                    { "1",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.StickyStuff))},
                    { "2",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.SpikyStuff))},
                    { "3",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.SpringyStuff))},
                    { "4",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.MetalStuff))},
                    { "5",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.AwesomeStuff))},
                    { "6",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.BrainyStuff))},
                    { "7",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.ColdStuff))},
                    { "8",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.ComputerStuff))},
                    { "9",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.CreepyStuff))},
                    { "10",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.DangerousStuff))},

                });
        //part 2
        Analytics.CustomEvent("onReportLoot", new Dictionary<string, object>
                {
                    { "11",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.FluffyStuff))},
                    { "12",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.FusionStuff))},
                    { "13",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.GlowyStuff))},
                    { "14",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.GoldStuff))},
                    { "15",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.HeartyStuff))},
                    { "16",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.HeavyStuff))},
                    { "17",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.HotStuff))},
                    { "18",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.IckyStuff))},
                    { "19",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.LiquidStuff))},
                    { "20",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.PixellyStuff))}

                });
        //part 3
        Analytics.CustomEvent("onReportLoot", new Dictionary<string, object>
                {
                    { "21",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.PlantStuff))},
                    { "22",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.PortalStuff))},
                    { "23",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.ShinyStuff))},
                    { "24",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.SilverStuff))},
                    { "25",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.SlimyStuff))},
                    { "26",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.StinkyStuff))},
                    { "27",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.StringyStuff))},
                    { "28",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.SweetStuff))},
                    { "29",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.StarryStuff))},
                    { "30",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.HipStuff))}

                });
        //part 4
        Analytics.CustomEvent("onReportLoot", new Dictionary<string, object>
                {
                    { "31",GetLootReportRange(LootDataManager.Instance.GetLootQuantity(Loot.Medal))}

                });


        Debug.Log("<color=cyan>Resources Reported</color>");
    }

    /// <summary>
    /// Public entry point also used by other classes; does nothing at all when offline or not
    /// logged in to PlayFab, so values sent in that state are lost, not queued.
    /// </summary>
    public void UpdateStatistics(string _statName, int _statValue)
    {
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayFabClientAPI.IsClientLoggedIn())
        {
            ExecuteCloudScriptRequest statsRequest = new ExecuteCloudScriptRequest
            {
                FunctionName = "UpdateStatistics",
                FunctionParameter = new
                {
                    statName = _statName,
                    statValue = _statValue,
                },
            };
            // The request is asynchronous; the method returns before the cloud script runs, and
            // the outcome is only logged.
            PlayFabClientAPI.ExecuteCloudScript(statsRequest, result =>
            {
                Debug.Log(string.Format("<color=yellow>{0}</color>", result.FunctionResult));
            },
            error =>
            {
                Debug.Log(string.Format("<color=red>{0}</color>", error.ErrorDetails));
            },
            null,
            null);
        }
    }
}
