/*
 * Grows a loader image's fill by 0.5 per second from 0.05, capping at 0.95 after 1.8 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FakeLoader : MonoBehaviour
{
    public Image loader;

    float loadValue = 0.05f;

    private void Update()
    {
        loadValue = Mathf.Clamp(loadValue + Time.deltaTime * 0.5f, 0f, 0.95f);
        loader.fillAmount = loadValue;
    }
}
