/*
 * Keeps a single scene-wide instance that refreshes the domination button from the event manager's
 * current state. It does this shortly after start and then every five minutes.
 */
using PlayFab;
using PlayFab.ClientModels;
using Google2u;
using UnityEngine;
using UnityEngine.UI;

public class DominationAccessManager : MonoBehaviour
{
    public static DominationAccessManager Instance { get; private set; }

    [SerializeField]
    private DominationButton dominationbutton;

    private void Awake()
    {
        if (Instance == null)
            Instance = this;

        //if object is a different instance, destroy this object
        if(Instance != this)
        {
            Destroy(this.gameObject);
        }
    }

    private void Start()
    {
        CancelInvoke("SetEventState");
        InvokeRepeating("SetEventState", 0.1f, 300.0f);
    }

    public void SetEventState()
    {
        dominationbutton.InitializeButton();
    }
}
