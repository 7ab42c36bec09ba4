/*
 * Singleton that cycles a set of background objects, keeping exactly one active.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    private static BackgroundManager _instance;

    public static BackgroundManager Instance { get { return _instance; } }

    public GameObject[] backgrounds;

    private int index;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    public void ShowNextBackground()
    {
        for(int i=0; i<backgrounds.Length; i++) {
            backgrounds[i].SetActive(false);
        }
        // The index starts at 0, so the first call shows element 1; with three backgrounds, calls
        // show 1, 2, 0, 1 and so on.
        index ++;
        backgrounds[index % backgrounds.Length].SetActive(true);
    }
}
