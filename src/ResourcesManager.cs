/*
 * Keeps one instance reachable through Instance and, on start, makes sure a GameManager system
 * object exists. It reuses any object tagged "Systems" whose name contains the requested string.
 * Otherwise it instantiates the prefab of that name from the Resources "Systems" folder at the
 * origin and names it after the request.
 */
using UnityEngine;

public class ResourcesManager : MonoBehaviour
{
    public static ResourcesManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        LoadResource("GameManager");
    }

    public void LoadResource(string resource)
    {
        GameObject systemResource = null;
        // First, check if the object exists
        GameObject[] systems = GameObject.FindGameObjectsWithTag("Systems");
        foreach (GameObject obj in systems)
        {
            // This is a substring match, so "GameManager" also matches any tagged object whose
            // longer name contains it, and the last match found wins.
            if (obj.name.Contains(resource))
            {
                systemResource = obj;
            }
        }
        // Otherwise create a new object
        if (systemResource == null)
        {
            GameObject prefab = Resources.Load("Systems/" + resource) as GameObject;
            if (prefab != null)
            {
                Transform temp = Instantiate(prefab.transform, Vector3.zero, Quaternion.identity);
                temp.name = resource;
            }
        }
    }
}
