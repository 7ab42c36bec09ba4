/*
 * Brings its UI element to the front of its siblings, resets its scale and destroys it after one
 * second.
 */
using UnityEngine;

public class TapCollect : MonoBehaviour
{
    void Start()
    {
        GetComponent<RectTransform>().SetAsLastSibling();

        transform.localScale = Vector3.one;

        Destroy(gameObject, 1);
    }
}
