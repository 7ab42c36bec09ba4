/*
 * Shows an action announcement made of an animation and a line drawn from the announcer to a
 * target. One coroutine plays the animation and hides the line after 1.45 seconds. A second
 * coroutine redraws the line every frame and tears everything down once the target is gone or
 * inactive, or the game is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActionAnnouncer : MonoBehaviour
{
    public GameObject frame;
    public LineRenderer lineRenderer;
    public Text announcerText;
    public Text actionText;
    public Animator anim;

    private Transform target;

    private static ActionAnnouncer _instance;
    public static ActionAnnouncer Instance
    {
        get { return _instance; }
    }

    #region Singleton Instance
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
    #endregion

    IEnumerator ShowAnnouncementRoutine()
    {
        // Started by name; StopAllCoroutines in StopAndHideAllAnnouncements is what ends it.
        StartCoroutine("ShowLineRendererRoutine");
        lineRenderer.gameObject.SetActive(true);
        anim.Play("ShowActionAnnouncement");

        yield return new WaitForSeconds(1.45f);
        lineRenderer.gameObject.SetActive(false);
    }

    IEnumerator ShowLineRendererRoutine()
    {
        while (true)
        {
            if (target != null)
            {
                if (target.gameObject.activeSelf)
                {
                    lineRenderer.SetPosition(0, lineRenderer.transform.position);
                    // The line ends one unit above the target's position.
                    lineRenderer.SetPosition(1, target.position + Vector3.up);
                }
                else
                {
                    StopAndHideAllAnnouncements();
                }
            }
            else
            {
                StopAndHideAllAnnouncements();
            }

            // A time scale of zero also ends the announcement, since WaitForSeconds would not
            // advance while paused.
            if(Time.timeScale == 0f)
            {
                StopAndHideAllAnnouncements();
            }

            yield return null;

        }
    }

    void StopAndHideAllAnnouncements()
    {
        // Stops both routines, including the one that called this method.
        StopAllCoroutines();
        anim.Play("Default");
        lineRenderer.gameObject.SetActive(false);
        frame.SetActive(false);
    }
}
