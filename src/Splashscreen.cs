/*
 * Sets timeScale to 1 before calling Invoke, because Invoke runs on scaled time and would never
 * fire at scale 0; Preloader loads after 0.2 s.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Splashscreen : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        Invoke("LoadPreloader", 0.2f);
    }

    void LoadPreloader()
    {
        SceneManager.LoadScene("Preloader");
    }
}
