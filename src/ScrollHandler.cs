/*
 * Turns a ScrollRect and a ScrollSwipeManager on or off together. It subscribes to dialog menu
 * events and player actions while enabled and unsubscribes when disabled. When a dialog is shown
 * scrolling is locked, and it is unlocked when the dialog hides or on any other dialog event, or
 * when the daily reward page is viewed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollHandler : MonoBehaviour
{
    public ScrollRect scrollRect;
    public ScrollSwipeManager scrollSwipeManager;

    #region MonoBehaviour Functions
    private void OnEnable()
    {
        // Pairing these subscriptions with the removals in OnDisable means a disabled handler
        // receives no events.
        DialogMenu.OnDialogMenuEvent += ToggleScrollLock;
        PlayerActionTracker.OnPlayerAction += PlayerActionHandler;

        // If a dialog menu exists currently, check if the dialog is active and disable the scrollRect accordingly
        if (DialogMenu.Instance)
        {
            // Brings the lock in line with a dialog that may have changed state while this was
            // disabled. Any state other than Active or Inactive leaves both components as they
            // are.
            switch (DialogMenu.Instance.dialogState)
            {
                case DialogState.Active:
                    LockScroll();
                    break;

                case DialogState.Inactive:
                    UnlockScroll();
                    break;
            }
        }
    }

    private void OnDisable()
    {
        DialogMenu.OnDialogMenuEvent -= ToggleScrollLock;
        PlayerActionTracker.OnPlayerAction -= PlayerActionHandler;
    }
    #endregion

    #region Player Action Handler
    private void PlayerActionHandler(PlayerAction action, params string[] param)
    {
        switch (action)
        {
            // Only the daily reward page action matters here, and every other action is ignored.
            case PlayerAction.OnViewDailyRewardPage:
                UnlockScroll();
                break;

            default:
                break;
        }
    }
    #endregion

    #region Lock Handlers
    private void ToggleScrollLock(DialogMenuEvent dialogEvent)
    {
        switch (dialogEvent)
        {
            case DialogMenuEvent.Show:
                LockScroll();
                break;

            case DialogMenuEvent.Hide:
                UnlockScroll();
                break;

            // Any event other than Show unlocks scrolling.
            default:
                UnlockScroll();
                break;
        }
    }

    private void LockScroll()
    {
        // Each reference is null-checked on its own, so either one may be left unassigned.
        if (scrollRect)
        {
            scrollRect.enabled = false;
        }

        
        if (scrollSwipeManager)
        {
            scrollSwipeManager.enabled = false;
        }
    }

    private void UnlockScroll()
    {
        if (scrollRect)
        {
            scrollRect.enabled = true;
        }

        if (scrollSwipeManager)
        {
            scrollSwipeManager.enabled = true;
        }
    }
    #endregion
}
