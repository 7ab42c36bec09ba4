/*
 * FMOD event paths of the common sound effects, for AudioManager.Instance.Play(AUDIO.SFX.Confirm).
 */
public static class AUDIO
{
    public static class SFX
    {
        public const string Confirm = "event:/UI/Confirm";
        public const string Back = "event:/UI/Back";
        public const string Error = "event:/UI/Error";
        public const string RecoverStamina = "event:/Stingers/RecoverStamina";
    }
}
