/// <summary>
/// Achievement identifier strings kept as named constants, one per achievement, so callers use a
/// field name instead of repeating the literal.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Each const value is copied into the calling code at compile time, so a change reaches
    /// callers only when they are rebuilt.
    /// </summary>
    public const string achievement_big_headedness = "ACHIEVEMENT_ID_BIG_HEADEDNESS";
    public const string achievement_hack_attack = "ACHIEVEMENT_ID_HACK_ATTACK";
    public const string achievement_outsmarted = "ACHIEVEMENT_ID_OUTSMARTED";
    public const string achievement_sweet_escape = "ACHIEVEMENT_ID_SWEET_ESCAPE";
    public const string achievement_youre_the_boss_now = "ACHIEVEMENT_ID_YOURE_THE_BOSS_NOW";
    public const string achievement_disinfected = "ACHIEVEMENT_ID_DISINFECTED";
    public const string achievement_purrfect = "ACHIEVEMENT_ID_PURRFECT";
    public const string achievement_full_metal_warpod = "ACHIEVEMENT_ID_FULL_METAL_WARPOD";
    public const string achievement_a_blind_eye = "ACHIEVEMENT_ID_A_BLIND_EYE";
    public const string achievement_old_school = "ACHIEVEMENT_ID_OLD_SCHOOL";
    public const string achievement_extinction = "ACHIEVEMENT_ID_EXTINCTION";
    public const string achievement_illuminated = "ACHIEVEMENT_ID_ILLUMINATED";
}
