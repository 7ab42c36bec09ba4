/// <summary>
/// Shows a teal info prompt about tech bonuses. The localized text is filled with the bonus per max
/// level and each type's total bonus, given as percentages.
/// </summary>
public class TechInfoButton : ButtonBehaviour
{
    public void ShowTechInfo()
    {
        string body = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.TechInfoDetails).GetStringDataByIndex(GameManager.language);
        // Turns literal backslash-n sequences in the localized text into real line breaks.
        body = body.Replace("\\n", System.Environment.NewLine);
        // The text must contain placeholders {0} to {3}: the per-max-level bonus, then the LIFE,
        // BOOM and PLASMA totals. Each is a fraction times 100, so 0.05 shows as 5.
        body = string.Format(body, GameSettings.techBonusPerMaxLevel * 100f, TechDataManager.Instance.GetTotalTechBonusPercentage(TechType.LIFE) * 100f, TechDataManager.Instance.GetTotalTechBonusPercentage(TechType.BOOM) * 100f, TechDataManager.Instance.GetTotalTechBonusPercentage(TechType.PLASMA) * 100f);
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.TechInfo).GetStringDataByIndex(GameManager.language),
                                                                               body,
                                                                               null,
                                                                               null,
                                                                               PopUpColor.TEAL,
                                                                               ButtonOption.SINGLE,
                                                                               null), false);
    }
}
