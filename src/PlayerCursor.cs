/*
 * Shows the aiming cursor for the acting pod. A press on it engages PlayerController. While
 * engaged, the cursor follows the mouse; otherwise it sits at restPoint. DominanceManager's shifty
 * button is shown only while the cursor object is active and not engaged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Dominance;

public class PlayerCursor : MonoBehaviour, IDragHandler, IPointerDownHandler
{
    public RectTransform cursor;
    public RectTransform restPoint;
    public List<GameObject> colors;

    public void EnableCursor(ColorType colorType)
    {
        DominanceManager.Instance.ShowShiftyButton();

        if (gameObject)
            gameObject.SetActive(true);

        // Shows only the child whose index equals colorType's integer value and skips missing
        // entries.
        for (int i = 0; i < colors.Count; i++)
        {
            if (colors[i])
            {
                if (i == (int)colorType)
                    colors[i].SetActive(true);
                else
                    colors[i].SetActive(false);
            }
        }

        ResetCursorPosition();
    }

    public void DisableCursor()
    {
        DominanceManager.Instance.HideShiftyButton();
        gameObject.SetActive(false);
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    private void Update()
    {
        if (PlayerController.Instance.isEngaged)
        {
            transform.position = Input.mousePosition;
            // Keeps the shifty button hidden every frame while aiming.
            DominanceManager.Instance.HideShiftyButton();
        }
        else
        {
            ResetCursorPosition();
        }
    }

    public void ResetCursorPosition()
    {
        if (cursor.position != restPoint.position)
        {
            cursor.position = restPoint.position;
        }        

        if(gameObject.activeSelf)
            DominanceManager.Instance.ShowShiftyButton();
        else
            DominanceManager.Instance.HideShiftyButton();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // This is how an aim begins: pressing the cursor engages the controller.
        PlayerController.Instance.SetEngaged(true);
    }

    /// <summary>
    /// DEPRECATED
    /// </summary>
    public void QuickDraw(PointerEventData eventData)
    {
        OnPointerDown(eventData);
    }
}
