/*
 * Shows the localized name of a super as an uppercase banner, after clearing any turn
 * announcement.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuperAnnouncementManager : MonoBehaviour
{
    #region SINGLETON PATTERN
    static SuperAnnouncementManager _instance;

    public static SuperAnnouncementManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    public Animator anim;
    public Text announcementText;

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

    public void ShowSkillAnnouncement(Google2u.SuperDB.rowIds _superID)
    {
        TurnAnnouncerManager.Instance.CancelTurnAnnouncement();
        // The language index comes from the Language key in PlayerPrefs; the animation restarts
        // from its beginning on each call.
        announcementText.text = Google2u.SuperDB.Instance.GetRow(_superID).GetStringDataByIndex(PlayerPrefs.GetInt("Language")).ToUpper();
        anim.Play("ShowSuperAnnouncement", -1, 0f);
    }
}
