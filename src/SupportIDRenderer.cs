/*
 * Shows the logged-in player's PlayFab ID in the label once at start; if not logged in, the label
 * is unchanged.
 */
using UnityEngine.UI;
using UnityEngine;

public class SupportIDRenderer : MonoBehaviour
{
    [SerializeField] private Text label;

    private void Start()
    {
        if (PlayFabManager.loggedIn)
            label.text = string.Format("[ ID: {0} ]", PlayFabManager.Instance.playerID);
    }
}
