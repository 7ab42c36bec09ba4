/*
 * The dominance shop's in-battle bonuses. DominanceShop parses DominanceItemDB row names into it, so the names and
 * their order follow DominanceItemDB.rowIds (ExtraShot = 1).
 */
public enum Bonus
{
    FullHeal,
    ExtraShot,
    SuperTeam,
    Shield,
    GemCap,
    ClearBlocks,
    HackAll,
    StunAll,
    PanicAll,
    DecayAll,
    MaxHpUp,
    Randomize
}
