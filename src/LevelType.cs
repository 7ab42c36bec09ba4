/// <summary>
/// Whether a level belongs to the main campaign or to an event.
/// </summary>
[System.Serializable]
public enum LevelType
{
    MainCampaign,
    Event
}
