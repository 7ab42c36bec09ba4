/*
 * Singleton overlay: Show and Hide switch one serialized screen object on and off, and Instance
 * lets other scripts, such as the clan error handler, reach it.
 */
using UnityEngine;

public class BusyScreen : MonoBehaviour {

    [SerializeField]
    private GameObject screen;
    private static BusyScreen _instance;
    public static BusyScreen Instance { get { return _instance; } }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void Show()
    {
        screen.SetActive(true);
    }

    public void Hide()
    {
        screen.SetActive(false);
    }

}
