// Stand-in for UnityEngine.UI's Selectable, Button, InputField and Dropdown: plain state; onClick.Invoke() calls the listeners.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;

        /// <summary>Interactable, and no CanvasGroup above it turns interaction off.</summary>
        public bool IsInteractable()
        {
            if (!interactable) return false;
            foreach (CanvasGroup group in GetComponentsInParent<CanvasGroup>())
                if (group.enabled && !group.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable, EventSystems.IPointerClickHandler
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();

        /// <summary>A click: the listeners run when the button is active and can be pressed.</summary>
        public void OnPointerClick(EventSystems.PointerEventData eventData) { if (isActiveAndEnabled && IsInteractable()) onClick.Invoke(); }
    }

    public class InputField : Selectable
    {
        string shownText = "";

        public string text { get { return shownText; } set { shownText = value ?? ""; } }
        /// <summary>True while the player edits the field (from ActivateInputField until DeactivateInputField).</summary>
        public bool isFocused { get; private set; }
        public bool wasCanceled { get; private set; }

        public void ActivateInputField() { isFocused = true; wasCanceled = false; }
        public void DeactivateInputField() { isFocused = false; }
    }

    public class Dropdown : Selectable
    {
        public int value { get; set; }
    }
}
