/// <summary>
/// Serializable pair of the bonus color and bonus race read by GameParadigmManager.
/// </summary>
[System.Serializable]
public struct Paradigm
{
    public Paradigm(ColorType _color, Google2u.RaceDB.rowIds _race)
    {
        colorBonus = _color;
        raceBonus = _race;
    }

    public ColorType colorBonus;
    public Google2u.RaceDB.rowIds raceBonus;
}
