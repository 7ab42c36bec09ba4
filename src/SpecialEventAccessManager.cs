/*
 * Keeps one live instance that redraws the special event button. Start calls SetEventState after
 * 0.1 seconds and then every 300 seconds, and SpecialEventManager also calls it after it updates
 * the event state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialEventAccessManager : MonoBehaviour
{
    //Inspector
    [SerializeField] private SpecialEventButton eventButton;

    //Accessor
    public static SpecialEventAccessManager Instance { get; private set; }

    //Methods
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        CancelInvoke("SetEventState");
        InvokeRepeating("SetEventState", 0.1f, 300f);
    }

    public void SetEventState()
    {
        eventButton.InitializeButton();
    }
}
