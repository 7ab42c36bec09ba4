/// <summary>
/// States of the Domination event, including not-eligible and no-internet cases.
/// </summary>
public enum DominationStatus
{
    Active,
    Inactive,
    Outdated,
    PostGame,
    NotEligible,
    NoInternet
}
