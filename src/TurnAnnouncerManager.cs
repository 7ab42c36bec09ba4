/*
 * Announces whose turn it is and then hands the aim to that war pod. CombatManager calls
 * AnnounceTurn at the start of each player turn; after the banner's delay it enables the player's
 * attack for the pod. CancelTurnAnnouncement hides the banner and drops a pending hand-over, as a
 * super or a defeat takes over the turn.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TurnAnnouncerManager : MonoBehaviour
{
    #region SINGLETON PATTERN
    static TurnAnnouncerManager _instance;

    public static TurnAnnouncerManager Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    public Animator anim;
    public Text announcementText;

    [Tooltip("Seconds between the announcement and the player's control of the war pod")]
    public float enableAttackDelay = 0.5f;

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

    public void AnnounceTurn(CombatCharacter warPod)
    {
        StopAllCoroutines();

        announcementText.text = warPod.combatData.GetEntityDisplayName(EntityType.PUFF).ToUpper();
        anim.Play("ShowTurnAnnouncement", -1, 0f);

        StartCoroutine(EnableAttackRoutine(warPod));
    }

    public void CancelTurnAnnouncement()
    {
        StopAllCoroutines();
        anim.Play("Default");
    }

    /// <summary>
    /// Waits on scaled time, so a pause holds the hand-over.
    /// </summary>
    IEnumerator EnableAttackRoutine(CombatCharacter warPod)
    {
        yield return new WaitForSeconds(enableAttackDelay);

        PlayerController.Instance.EnableAttack(warPod);
    }
}
