// Stand-in for UnityEngine.UI's ScrollRect, Mask, Outline, layout parts (a row group lays its children out), CanvasScaler, and UnityEngine's CanvasGroup/RectOffset: plain state.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A MonoBehaviour, as in Unity, so a script may derive from it and keep its life cycle.</summary>
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        [System.Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        public RectTransform content;
        public bool horizontal = true;
        public bool vertical = true;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        public void StopMovement() { velocity = Vector2.zero; }

        public virtual void OnBeginDrag(PointerEventData eventData) { velocity = Vector2.zero; }

        /// <summary>Moves the content with the finger along the enabled axes and reports the new content position.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (content == null) return;
            Vector2 move = new Vector2(horizontal ? eventData.delta.x : 0f, vertical ? eventData.delta.y : 0f);
            content.anchoredPosition = content.anchoredPosition + move;
            onValueChanged.Invoke(content.anchoredPosition);
        }

        public virtual void OnEndDrag(PointerEventData eventData) { }
    }

    public class Mask : Behaviour
    {
    }

    public class Outline : Behaviour
    {
    }

    public class LayoutElement : Behaviour
    {
        public float preferredWidth { get; set; } = -1f;
        public float preferredHeight { get; set; } = -1f;
    }

    public class VerticalLayoutGroup : Behaviour
    {
        public float spacing { get; set; }
        public RectOffset padding { get; set; } = new RectOffset();
    }

    /// <summary>Lays its active children out in a row from the left, each as wide as it prefers, after each frame's updates
    /// as Unity's layout pass does.</summary>
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public float spacing { get; set; }

        void LateUpdate()
        {
            float x = 0f;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                LayoutElement element = child.GetComponent<LayoutElement>();
                child.localPosition = new Vector3(x, 0f, child.localPosition.z);
                x += (element != null && element.preferredWidth >= 0f ? element.preferredWidth : ((RectTransform)child).sizeDelta.x) + spacing;
            }
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>Nothing is laid out at once: positions stay as the scripts set them until a row group's pass.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public class CanvasScaler : Behaviour
    {
        public float matchWidthOrHeight { get; set; }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        float opacity = 1f;

        public float alpha { get { return opacity; } set { opacity = Mathf.Clamp01(value); } }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    [System.Serializable]
    public class RectOffset
    {
        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }
}
