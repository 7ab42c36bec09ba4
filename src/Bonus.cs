/*
 * The dominance shop's in-battle bonuses. Each name is a DominanceItemDB row id, which gives its
 * description, and the value indexes the shop's icons and BonusData's base costs. ExtraShot must
 * stay 1: the shop checks that index to offer it at most twice. Only the bonuses DominanceManager
 * can activate are listed, so the GemCap and Randomize rows are not sold.
 */
public enum Bonus
{
    FullHeal,
    ExtraShot,
    SuperTeam,
    Shield,
    ClearBlocks,
    HackAll,
    StunAll,
    PanicAll,
    DecayAll,
    MaxHpUp
}
