/*
 * Loads the scene named sceneName once, loadDelay seconds after this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AutoSceneLoader : MonoBehaviour
{
    public float loadDelay;
    public string sceneName;

    void Start()
    {
        Invoke("LoadScene", loadDelay);
    }

    void LoadScene()
    {
        SceneManager.LoadScene(sceneName);
    }
}
