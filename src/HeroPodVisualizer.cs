/*
 * Spawns the three hero pod models of the active party at fixed anchor points, through a
 * scene-wide single instance. InitializeVisualizer first destroys any pods from an earlier call.
 * It then reads slots 0–2 of party0 from PartyDataManager's active party and adds one entry per
 * slot to loadedHeroes. An empty slot gets a bare placeholder object, so list index i always
 * matches heroPoints[i].
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroPodVisualizer : MonoBehaviour
{
    /// <summary>
    /// Anchor transforms, read by index 0–2, so at least three must be assigned in the inspector.
    /// </summary>
    [SerializeField] private List<Transform> heroPoints = new List<Transform>();
    [SerializeField] private GameObject thrusters;

    // SINGLETON //
    private static HeroPodVisualizer _instance;

    /// <summary>
    /// Objects spawned by the last InitializeVisualizer call, in slot order, including empty-slot
    /// placeholders.
    /// </summary>
    private List<GameObject> loadedHeroes = new List<GameObject>();

    public static HeroPodVisualizer Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake() 
    {
        // The first instance to wake claims the singleton; any later duplicate destroys its whole
        // GameObject.
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(this.gameObject);
        }
    }
    // END OF SINGLETON //

    public void InitializeVisualizer()
    {
        if(loadedHeroes.Count > 0)
        {
            // Destroy all loaded ships, initialize array
            for(int i = 0; i < loadedHeroes.Count; i++)
            {
                Destroy(loadedHeroes[i]);
            }
            // Replaced rather than cleared because the destroyed objects are only removed at the
            // end of the frame.
            loadedHeroes = new List<GameObject>();
        }

        var partyData = PartyDataManager.Instance.GetActivePartyData();

        for(int i = 0; i < 3; i++)
        {
            // A slot holding the EMPTYSLOT marker still adds an entry, which keeps the pod list
            // aligned with the anchor points.
            if(partyData.party0[i].Contains("EMPTYSLOT"))
            {
                // For future use
                var emptyPod = new GameObject("EMPTYPOD");
                loadedHeroes.Add(emptyPod);
            }
            else
            {
                // The pod is parented to its anchor, then moved to the anchor's world position so
                // it sits exactly on the point.
                GameObject heroPodInstance = Instantiate(CharacterDataUtility.Instance.GetJustPodPrefab(partyData.party0[i]), heroPoints[i]);
                heroPodInstance.transform.position = heroPoints[i].position;
                loadedHeroes.Add(heroPodInstance);
            }
        }        
    }
}
