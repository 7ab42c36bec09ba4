/*
 * Shows a short message through a singleton animated banner; each call restarts the animation and
 * hides the banner 1.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuickPrompter : MonoBehaviour
{
    #region Singleton
    static QuickPrompter _instance;

    public static QuickPrompter Instance
    {
        get
        {
            return _instance;
        }
    }
    #endregion

    #region Unity Hooks
    
    void Awake()
    {
        if(_instance == null)
        {
            _instance = this;
        }

        // After the first branch assigns this object, this check is false, so only a second
        // instance is destroyed.
        if(_instance != this)
        {
            Destroy(gameObject);
        }
    }
    #endregion

    #region Main
    
    public void ShowQuickPrompt(string message)
	{
        // Cancels a pending hide so a new prompt stays visible for its full 1.5 seconds.
        CancelInvoke("HidePrompt");

        label.text = message;
        anim.gameObject.SetActive(true);
        anim.Play("QuickPrompt", -1, 0.0f);

        Invoke("HidePrompt", 1.5f);
	}

    void HidePrompt()
    {
        anim.gameObject.SetActive(false);
    }

    #endregion

    #region Components
    public Text label;
    public Animator anim;
    #endregion
}
