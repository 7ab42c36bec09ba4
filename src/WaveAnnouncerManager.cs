/*
 * Plays the wave, boss and danger-level banners in combat. The wave and boss announcements also
 * trigger LightSpeedManager one second later through Invoke, which calls ShowLightSpeed by its
 * name.
 */
using UnityEngine;
using UnityEngine.UI;
using Google2u;

public class WaveAnnouncerManager : MonoBehaviour
{
    #region SINGLETON PATTERN
    static WaveAnnouncerManager _instance;

    public static WaveAnnouncerManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    public Text waveText;
    public Text dangerLevelText;
    public Animator normalWaveAnim;
    public Animator bossWaveAnim;
    public Animator dangerLevelAnim;
    public LightSpeedManager lightSpeedManager;

    private void Awake()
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

    public void ShowNextWaveAnnouncement(int waveNum, int maxWave)
    {
        // Shows text such as 3/10. In the two endless modes the text is set but the normal wave
        // animation does not play, while the light speed still follows.
        waveText.text = waveNum + "/" + maxWave;

        if (SpawnManager.Instance.levelData.gamePlayType != GamePlayType.DominationEndless && SpawnManager.Instance.levelData.gamePlayType != GamePlayType.MobBossEndless)
            normalWaveAnim.Play("ShowNewWave");

        Invoke("ShowLightSpeed", 1f);
    }

    public void ShowBossAnnouncement()
    {
        AudioManager.Instance.Play("event:/Combat/BossWarning");
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnBeginBossBattle, null);
        bossWaveAnim.Play("ShowNewWave");
        Invoke("ShowLightSpeed", 1f);
    }

    public void ShowDangerLevelAnnouncement()
    {
        AudioManager.Instance.Play("event:/Combat/DangerLevel");
        // The number shown is one more than currentDangerLevel, e.g. 0 shows as 1.
        dangerLevelText.text = string.Format("{0} {1}", CombatDB.Instance.GetRow(CombatDB.rowIds.DangerLevel).GetStringDataByIndex(GameManager.language).ToUpper(),CombatManager.Instance.currentDangerLevel + 1);
        dangerLevelAnim.Play("ShowNewWave");
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnDangerLevelUp);
    }

    private void ShowLightSpeed()
    {
        lightSpeedManager.ShowLightSpeed();
    }
}
