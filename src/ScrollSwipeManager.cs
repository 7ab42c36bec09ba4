/*
 * Snaps a horizontal ScrollRect to one panel at a time. At start it collects the content's
 * children not named NullSpace and, one frame later, takes the spacing from the first two. When a
 * drag ends, a last-frame delta beyond swipeThreshold steps one panel; otherwise the panel nearest
 * rect is picked. A coroutine then eases the content there and reports that panel's PlayerAction.
 * curPanel, dragDelta and isTransitioning are shared between the input callbacks and that
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollSwipeManager : MonoBehaviour,  IEndDragHandler,IDragHandler,IPointerDownHandler,IPointerUpHandler
{
    public RectTransform rect;

    public int initPanel;
    int curPanel;
    bool scrollEnabled = true;

    public float swipeThreshold = 100f;

    Vector2 targetPanelPos = Vector2.zero;
    Vector2 dragDelta = Vector2.zero;

    public ScrollRect scrollRect;
    List<RectTransform> panels;
    public List<RectTransform> panelRoot;
    float distanceBetweenPanels;
    bool isTransitioning;

    float lerpDampener = 1;

    public PlayerAction[] playerActionsMenuView;

    private static ScrollSwipeManager _instance;					//Static instance of ScrollSwipeManager which allows it to be accessed by any other script.
    public static ScrollSwipeManager Instance                     //Singleton
    { 
        get { return _instance; } 
    }

    private void Awake()
    {
        if (_instance == null){_instance = this;};										//Set singleton, inside void Awake() to initialize this script first, before void Start()
        if (_instance != this){Destroy(this.gameObject);};
    }
    // Start is called before the first frame update
    void Start()
    {
        // GetPanels fills panels before its first yield, so the list exists when Start continues.
        StartCoroutine("GetPanels");
        curPanel = initPanel;
    }

    IEnumerator GetPanels(){
        panels = new List<RectTransform>();
        for (int i = 0; i < scrollRect.content.childCount; i++)
        {
            if (scrollRect.content.GetChild(i).name != "NullSpace")
            {
                panels.Add(scrollRect.content.GetChild(i).GetComponent<RectTransform>());
            }
        }            
        yield return null;
        GetPanelDistance();
    }

    void GetPanelDistance(){
        // One spacing is used for the whole strip, so panels must be evenly spaced. For example,
        // panels at x = 0 and x = 1080 give 1080. Fewer than two panels makes panels[1] throw.
        distanceBetweenPanels = panels[1].anchoredPosition.x - panels[0].anchoredPosition.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (scrollEnabled == false)
            return;
            
        if (Input.touchCount > 0)
        {
            // A factor of 0 freezes the easing coroutine while a finger is down. A stationary
            // touch clears dragDelta, so pausing before release does not count as a swipe.
            lerpDampener = 0;
            scrollRect.StopMovement();

            if (Input.GetTouch(0).phase == TouchPhase.Stationary){
                dragDelta = Vector2.zero;
            }
        }else{
            lerpDampener = 1;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (scrollEnabled == false)
            return;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (scrollEnabled == false)
            return;

        // Only the last drag frame's delta is kept, so a swipe is judged by the speed of the final
        // movement, not by total distance.
        dragDelta = eventData.delta;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (scrollEnabled == false)
            return;

        // A swipe starts a move that sets isTransitioning, so UpdateNearestPanel then returns
        // without overriding the swiped panel. Without a swipe, the nearest panel wins.
        DetectSwipe();
        UpdateNearestPanel();
        MoveToCurrentPanel();        
    }

    void ManualCull(){
        for(int i = 0; i < panelRoot.Count; i++){
            float dist = Vector3.Distance(panelRoot[i].position, transform.position);
            if (dist > 7.5f)
            {
                panelRoot[i].gameObject.SetActive(false);
            }else{
                panelRoot[i].gameObject.SetActive(true);
            }

            Debug.Log(dist);
        }
    }

    void DetectSwipe(){
        if (scrollEnabled == false)
            return;
        
        // With a threshold of 100, a delta.x of -150 advances to the next panel, 150 goes back
        // one, and 60 changes nothing here.
        if (Mathf.Abs(dragDelta.x) > swipeThreshold){
            ChangePanel();
        }
    }

    void ChangePanel(){
        if (dragDelta.x < 0){
            curPanel += 1;
        }else if (dragDelta.x > 0){
            curPanel -= 1;
        }
        
        // Example: on the last of four panels (index 3), a further left swipe gives 4, which is
        // clamped back to 3.
        curPanel = Mathf.Clamp(curPanel, 0, panels.Count -1);
        dragDelta = Vector2.zero;
        MoveToCurrentPanel();
    }

    void MoveToCurrentPanel(){
        GetPanelDistance();
        // Cancels any move already running, so only one easing routine drives the content.
        StopAllCoroutines();
        StartCoroutine(MoveToCurrentPanelRoutine());
    }

    IEnumerator MoveToCurrentPanelRoutine(){   
        isTransitioning = true;
        scrollRect.StopMovement();
        targetPanelPos.x = initPanel * -distanceBetweenPanels;
        // The target is offset from initPanel. For example, initPanel 1, curPanel 3 and spacing
        // 1080 give (1 - 3) * 1080 = -2160.
        targetPanelPos.x = ((float)initPanel - (float)curPanel) * distanceBetweenPanels;

        // Dragging stays disabled during the move while a dialog is active, and is re-enabled at
        // the end only if the dialog is inactive by then.
        if (DialogMenu.Instance.dialogState == DialogState.Active)
        {
            scrollRect.enabled = false;
        }

        // The target is recomputed each frame. Each step covers RealTime.deltaTime * 10 of the
        // remaining gap, so about 16% at 0.016 s per frame. Within 2 units the content snaps and
        // the routine ends itself.
        while (true){
            yield return null;
            targetPanelPos.x = initPanel * -distanceBetweenPanels;
            targetPanelPos.x = ((float)initPanel - (float)curPanel) * distanceBetweenPanels;

            if (Mathf.Abs(scrollRect.content.anchoredPosition.x - targetPanelPos.x) > 2){
                scrollRect.content.anchoredPosition = Vector3.Lerp(scrollRect.content.anchoredPosition, targetPanelPos, RealTime.deltaTime * 10f * lerpDampener);
            }else{
                scrollRect.content.anchoredPosition = targetPanelPos;
                isTransitioning = false;

                if (DialogMenu.Instance.dialogState == DialogState.Inactive)
                {
                    scrollRect.enabled = true;
                }
                ReportMenus();
                // This is the loop's only exit, and it also stops any other coroutine on this
                // component.
                StopAllCoroutines();
            }
        }
    }

    /// <summary>
    /// Skipped during a move. Otherwise it picks the panel whose world position is closest to rect,
    /// with the lower index winning ties.
    /// </summary>
    void UpdateNearestPanel(){
        if (isTransitioning)
            return;

        float dist = 1000000;
        float thisDist = 0;
        int winnerPos = 0;
        for (int i = 0; i < panels.Count; i++){
            thisDist = Vector3.Distance(rect.position, panels[i].position);
            if (thisDist < dist){                
                dist = thisDist;
                winnerPos = i;
            }
        }
        curPanel = winnerPos;
    }

    public int GetCurrentPanel(){
        return curPanel;
    }

    /// <summary>
    /// Unlike ChangePanel, panelID is used without clamping.
    /// </summary>
    public void FocusPanel(int panelID){
        curPanel = panelID;
        MoveToCurrentPanel();
    }

    /// <summary>
    /// Disabling stops both the ScrollRect and this component's drag, swipe and touch handling.
    /// </summary>
    public void SetScrollActive(bool active){
        scrollRect.enabled = active;
        scrollEnabled = active;
    }

    void ReportMenus(){
        // Panels with no entry in playerActionsMenuView report nothing.
        if(curPanel < playerActionsMenuView.Length){
            PlayerActionTracker.Instance.ReportAction(playerActionsMenuView[curPanel]);
        }
    }
}
