/*
 * Lets the player swipe the hero stats panel sideways to move to the previous or next hero. Update
 * runs four steps in a fixed order each frame. It springs the content back toward its start
 * position, measures how far it is from scrollOrigin, fades the panel as that distance grows, and
 * switches hero once the distance passes scrollThreshold. A switch runs ChangeCharacterRoutine,
 * which locks further switches through isRerendering until the pointer is released. CycleList
 * wraps around the hero list and skips empty entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class HeroStatsScroller : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    [SerializeField] private HeroStatsManager hsm;
    [SerializeField] private ScrollRect scrollRect;
    [SerializeField] private RectTransform contentRoot;
    [SerializeField] private RectTransform scrollOrigin;
    [SerializeField] private CanvasGroup canvasGroup;
    [SerializeField] private float scrollThreshold = 200f;
    [SerializeField] private float interpolateSpeed = 0.5f;

    /// <summary>
    /// Exact float comparison, so the content counts as resting only once the lerp has fully
    /// reached the start x.
    /// </summary>
    private bool isRested
    {
        get => contentRoot.anchoredPosition.x == initPos.x;
    }

    private Vector3 swipeDirection = Vector3.zero;
    public float swipeSpeed = 1;
    /// <summary>
    /// Captured in Start as the content's resting position; all spring-back lerps target it.
    /// </summary>
    private Vector3 initPos = Vector3.zero;

    private Coroutine scrollCoroutine;
    /// <summary>
    /// Horizontal offset of the content from scrollOrigin, serialized so it can be watched in the
    /// inspector.
    /// </summary>
    [SerializeField] private float scrollingDelta;

    private bool isRerendering = false;

    void Start() 
    {
        initPos = contentRoot.anchoredPosition3D;
    }

    void Update()
    {
        DoElasticScroll();
        CalculateScrollingDelta();
        UpdateCanvasVisibility();
        CheckHeroChangeEvent();
    }

    /// <summary>
    /// While the player is not touching or holding the mouse, or while a hero switch is running,
    /// the content moves a fixed fraction of the remaining distance each frame; at 0.5 it halves
    /// the gap per frame.
    /// </summary>
    private void DoElasticScroll()
    {
        if (
            ((!isRerendering && Input.touchCount == 0 && !Input.GetMouseButton(0)) || 
            isRerendering))
        {
            if (!isRested)
            {
                contentRoot.anchoredPosition3D = Vector3.Lerp(contentRoot.anchoredPosition3D, initPos, interpolateSpeed);
            }
        }        
    }

    private void CalculateScrollingDelta()
    {
        // Only refreshed while away from rest, so it keeps its last value after the content
        // settles.
        if (!isRested)
        {
            scrollingDelta = contentRoot.anchoredPosition.x - scrollOrigin.anchoredPosition.x;
        }
    }

    private void UpdateCanvasVisibility()
    {
        if (scrollingDelta != 0f)
        {
            // Mathf.Lerp clamps its t value, so with a threshold of 200 a delta of 100 gives alpha
            // 0.5 and any delta of 200 or more gives 0.
            canvasGroup.alpha = Mathf.Lerp(1f, 0f, Mathf.Abs(scrollingDelta) / scrollThreshold);
        }
        else
        {
            if (canvasGroup.alpha != 1f)
            {
                canvasGroup.alpha = 1f;
            }
        }
    }

    public void CheckHeroChangeEvent()
    {
        // Blocks a second switch coroutine from starting while one is still waiting for pointer
        // release.
        if (isRerendering) return;
        int direction = 0;
        if (Mathf.Abs(scrollingDelta) > scrollThreshold)
        {
            // Dragging left (negative delta) selects the next hero (+1); dragging right selects
            // the previous one (−1).
            if (scrollingDelta < 0)
            {
                direction = 1;
            }
            else if (scrollingDelta > 0)
            {
                direction = -1;
            }
            int indexToChangeTo = CycleList(hsm.cardIndex, direction);

            scrollCoroutine = StartCoroutine(ChangeCharacterRoutine(indexToChangeTo, direction));
        }
    }

    /// <summary>
    /// Disables the ScrollRect so it does not fight the manual positioning, then waits one frame
    /// before repositioning.
    /// </summary>
    private IEnumerator ChangeCharacterRoutine(int index, int direction)
    {
        isRerendering = true;
        scrollRect.enabled = false;

        yield return null;

        // Moves the content to the opposite side (+200 for next, −200 for previous), so the
        // elastic scroll slides the new hero in.
        if (direction == 1)
        {
            contentRoot.anchoredPosition = new Vector2(200, contentRoot.anchoredPosition.y);
        }
        else if (direction == -1)
        {
            contentRoot.anchoredPosition = new Vector2(-200, contentRoot.anchoredPosition.y);
        }

        AudioManager.Instance.Play("event:/UI/Slide", volume: 0f);
        hsm.RenderInfo(hsm.curList[index], hsm.curTab);

        // Stays alive until mouse-up, where OnPointerUp clears the lock and stops this coroutine.
        while (true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                OnPointerUp(null);
            }
            yield return null;
        }
    }

    /// <summary>
    /// Wraps the index in the given direction, for example index 0 with change −1 gives −1 % 3 =
    /// −1, which becomes Count − 1 = 2. Entries named with EMPTYSLOT or a blank name are skipped by
    /// recursing one more step the same way.
    /// </summary>
    private int CycleList(int _index, int _change)
    {
        int toChange = (_index + _change) % hsm.curList.Count;

        if (toChange < 0)
        {
            toChange = hsm.curList.Count - 1;
        }

        if (hsm.curList[toChange].characterData.name.Contains("EMPTYSLOT") || hsm.curList[toChange].characterData.name == "")
        {
            print("Empty Slot in menu. Run Recursion: Finding next available index");
            toChange = CycleList(toChange, _change);
        }

        return toChange;
    }

    #region  Interface Members
    public void OnDrag(PointerEventData e)
    {
        // Only the x component is set, so dragging moves the content horizontally, scaled by
        // RealTime.deltaTime and swipeSpeed.
        swipeDirection.x = e.delta.x;

        contentRoot.Translate(swipeDirection * RealTime.deltaTime * swipeSpeed);
    }

    /// <summary>
    /// Also called with null from ChangeCharacterRoutine on mouse-up, so it must not read the event
    /// data.
    /// </summary>
    public void OnPointerUp(PointerEventData e)
    {
        if (isRerendering)
        {
            isRerendering = false;
            scrollRect.enabled = true;
            if (scrollCoroutine != null)
                StopCoroutine(scrollCoroutine);
        }
    }
    #endregion
}
