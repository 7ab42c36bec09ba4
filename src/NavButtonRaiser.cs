/*
 * Keeps one navigation button highlighted. Clicking reports OnNavButtonClick with this buttonID
 * through PlayerActionTracker, and every subscribed raiser then raises itself if the ID matches
 * and resets otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class NavButtonRaiser : MonoBehaviour, IPointerClickHandler
{
    public string buttonID;

    public PlayerAction raiseAction;

    public Vector3 raiseTarget;

    public Image image;
    public Sprite normalSprite;
    public Sprite highlightSprite;

    private void OnEnable(){
        PlayerActionTracker.OnPlayerAction += HandleEvent;
    }
    private void OnDisable(){
        PlayerActionTracker.OnPlayerAction -= HandleEvent;
    }
    private void OnDestroy(){
        PlayerActionTracker.OnPlayerAction -= HandleEvent;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PlayerActionTracker.Instance.ReportAction(PlayerAction.OnNavButtonClick, buttonID);
    }

    private void HandleEvent(PlayerAction action, params string[] param){
        if (action == PlayerAction.OnNavButtonClick)
        {
            if(param[0] == buttonID)
            {
                DoRaise();
            }else{
                Reset();
            }
            return;
        }

        // Any other tracked action raises this button only when it equals raiseAction, and resets
        // it for every other action, so unrelated actions also clear the highlight.
        if (action == raiseAction)
        {
            DoRaise();
        }
        else
        {
            Reset();
        }
    }

    private void DoRaise(){
        // raiseTarget is an absolute scale, not a multiplier. For example, (1.2, 1.2, 1) is set
        // as-is, and Reset returns to one.
        transform.localScale = raiseTarget;
        image.sprite = highlightSprite;
    }

    private void Reset(){
        transform.localScale = Vector3.one;
        image.sprite = normalSprite;
    }
}
