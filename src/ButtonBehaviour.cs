/*
 * Base of the game's UI buttons. A click on the button's object plays the confirm sound when the
 * button can be pressed; subclasses add their own action, and the back key reaches the same
 * handling through AndroidBackButtonHandler, which passes a null event. button is the Button the
 * subclasses switch on and off (taken from the same object when the scene gives none) and
 * buttonFlash the highlight they show when the button wants attention.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonBehaviour : MonoBehaviour, IPointerClickHandler
{
    public Button button;
    public GameObject buttonFlash;

    protected virtual void Start()
    {
        if (!button)
        {
            button = GetComponent<Button>();
        }
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (!button || button.IsInteractable())
        {
            PlayConfirmSFX();
        }
    }

    public void PlayConfirmSFX()
    {
        AudioManager.Instance.Play(AUDIO.SFX.Confirm);
    }
}
