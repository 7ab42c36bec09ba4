/*
 * Sets the manager's single pause flag while enabled and clears it when disabled; because the flag
 * is a bool, disabling any inhibitor clears it for all.
 */
using UnityEngine;

public class AndroidBackButtonInhibitor : MonoBehaviour
{
    private void OnEnable()
    {
        if (AndroidBackButtonManager.Instance)
        {
            Debug.Log(gameObject.name + " inhibited Android Back button");
            AndroidBackButtonManager.Instance.PauseBackButton();
        }
    }

    private void OnDisable()
    {
        if (AndroidBackButtonManager.Instance)
        {
            AndroidBackButtonManager.Instance.UnpauseBackButton();
        }
    }
}
