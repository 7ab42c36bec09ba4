/*
 * Holds the mission list the mission menu shows (missionDataList) and answers the dialog
 * conditions about a mission by its id. A mission is active from deployment until its results
 * are collected (it is in the party's activeMissionsList); it is completed once its time has run
 * out while still active, that is when the mission menu shows it as ready to collect.
 */
using System;
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    private static MissionManager _instance;
    public static MissionManager Instance { get { return _instance; } }

    public MissionDataList missionDataList;

    void Awake()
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

    public bool isMissionActive(int missionID)
    {
        PartyData party = PartyDataManager.Instance.GetActivePartyData();
        for (int i = 0; i < party.activeMissionsList.Count; i++)
        {
            if (party.activeMissionsList[i].id == missionID)
            {
                return true;
            }
        }
        return false;
    }

    public bool isMissionCompleted(int missionID)
    {
        if (!isMissionActive(missionID))
        {
            return false;
        }

        for (int i = 0; i < missionDataList.list.Count; i++)
        {
            if (missionDataList.list[i].id == missionID)
            {
                PartyData party = PartyDataManager.Instance.GetActivePartyData();
                DateTime startTime = TimeTools.ConvertStringToDateTime(party.GetMissionStartTime(missionID));
                return TimeTools.GetTimeRemaining(missionDataList.list[i].time, startTime, UnbiasedTime.Instance.Now()) <= 0;
            }
        }
        return false;
    }
}
