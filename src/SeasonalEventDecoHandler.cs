/*
 * Swaps a UI image, a sprite renderer or both to an event-specific sprite loaded from Resources at
 * SeasonalEventDeco/<eventFolder>/<imageName> once an active event with a folder exists. It runs
 * on enable and on the event manager's enable event, and swaps at most once in the component's
 * lifetime.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonalEventDecoHandler : MonoBehaviour
{
    // Settings variables
    // -----------------------------

    private bool isDecoActive;
    public Image decoImage;
    public SpriteRenderer decoSpriteRenderer;
    public string imageName;

    // Unity methods
    // -----------------------------

    private void OnEnable()
    {
        if (SeasonalEventManager.Instance)
            SeasonalEventManager.OnEnableEvent += SwapDeco;
    
        SwapDeco();
    }

    private void OnDisable()
    {
        if (SeasonalEventManager.Instance)
            SeasonalEventManager.OnEnableEvent -= SwapDeco;
    }

    // All methods
    // -----------------------------

    private void SwapDeco(params string[] param)
    {
        if (SeasonalEventManager.Instance && !isDecoActive)
        {
            if (SeasonalEventManager.Instance.state == SeasonalEventStatus.Active)
            {
                // A null or empty folder skips the swap and leaves isDecoActive false, so a later
                // enable event can try again.
                if (SeasonalEventManager.Instance.eventData.eventFolder != null && SeasonalEventManager.Instance.eventData.eventFolder != "")
                {
                    Sprite image = (Sprite)Resources.Load<Sprite>("SeasonalEventDeco/" + SeasonalEventManager.Instance.eventData.eventFolder + "/" + imageName);
                    // Either target may be left unset, and each one that is assigned gets the same
                    // sprite.
                    if (decoImage)
                    {
                        decoImage.sprite = image;
                    }
                    if (decoSpriteRenderer)
                    {
                        decoSpriteRenderer.sprite = image;
                    }

                    isDecoActive = true;
                }
            }
        }
    }
}
