/*
 * Serializable save shapes for missions and parties. ActiveMissionData records a running mission's
 * start time, id and success rate, and ActiveMissionHeroData ties a hero name to an id. PartyData
 * holds three party lists addressed by id 0 to 2, tracks which party is current, and lists the
 * active missions and the heroes assigned to them.
 */
using System.Collections.Generic;

[System.Serializable]
public struct ActiveMissionData
{
    public string startTime;
    public int id;
    public float successRate;

    public ActiveMissionData(string _startTime, int _id, float _successRate)
    {
        startTime = _startTime;
        id = _id;
        successRate = _successRate;
    }
}

[System.Serializable]
public struct ActiveMissionHeroData
{
    public string name;
    public int id;

    public ActiveMissionHeroData(string _name, int _id)
    {
        name = _name;
        id = _id;
    }
}

[System.Serializable]
public class PartyData
{
    public int transactions;

    /// <summary>
    /// Unity's serializer skips this field because it is private and has no SerializeField. A
    /// deserialized PartyData therefore starts at 0, which is party0, until SetCurrentParty is
    /// called.
    /// </summary>
    private int activePartyID; //there are 3 party IDs, 0-2
    public List<string> party0;
    public List<string> party1;
    public List<string> party2;
    public List<ActiveMissionHeroData> heroesInMissionsList;

    public List<ActiveMissionData> activeMissionsList;
    
    public int GetCurrentPartyID()
    {
        return activePartyID;
    }

    public List<string> GetCurrentPartyList()
    {
        // An id outside 0 to 2 falls back to party0.
        switch (activePartyID)
        {
            case 0:
                return party0;
            case 1:
                return party1;
            case 2:
                return party2;
        }

        return party0;
    }

    public List<string> GetPartyList(int id)
    {
        switch (id)
        {
            case 0:
                return party0;
            case 1:
                return party1;
            case 2:
                return party2;
        }

        return party0;
    }

    /// <summary>
    /// The list reference itself is stored. An id outside 0 to 2 replaces party0.
    /// </summary>
    public void SetPartyList(int id, List<string> partyList)
    {
        switch (id)
        {
            case 0:
                party0 = partyList;
                return;
            case 1:
                party1 = partyList;
                return;
            case 2:
                party2 = partyList;
                return;
        }

        party0 = partyList;
    }

    public void SetCurrentParty(int id)
    {
        activePartyID = id;
    }

    /// <summary>
    /// Returns the start time of the first active mission with this id, or an empty string when
    /// that mission is not running.
    /// </summary>
    public string GetMissionStartTime(int missionID)
    {
        //Check each ongoing mission
        for (int i = 0; i < activeMissionsList.Count; i++)
        {
            //If it is in mission
            if (missionID == activeMissionsList[i].id)
            {
                return activeMissionsList[i].startTime;
            }
        }

        return string.Empty;
    }

}
