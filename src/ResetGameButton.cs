/*
 * Asks for confirmation, then wipes player data and reloads the Splashscreen scene behind the busy
 * screen. Online with a PlayFab session, DeleteAllData's return value is stored as a countdown
 * that each PlayFabManager.OnDataSaved call lowers; offline, the routine calls the completion
 * handler itself.
 */
using System.Collections.Generic;
using Google2u;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetGameButton : ButtonBehaviour
{
    private int totalDataReset;

    public void OnClickResetGame()
    {
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData("", UIDB.Instance
                .GetRow(UIDB.rowIds.ResetData)
                .GetStringDataByIndex(GameManager.language) + "?",
            null, null, PopUpColor.RED, ButtonOption.DOUBLE, OnRespond));
    }

    private void OnRespond(bool result)
    {
        if (result)
        {
            StartCoroutine(DeleteFilesRoutine());
        }
    }

    private System.Collections.IEnumerator DeleteFilesRoutine()
    {
        Debug.Log("Starting File Deletion Sequence");
        var resolveNetworkData = false;
        BusyScreen.Instance.Show();

        yield return new WaitForSeconds(3f);

        if (PlayFab.PlayFabClientAPI.IsClientLoggedIn() && Application.internetReachability != NetworkReachability.NotReachable)
        {
            Debug.Log("Using PlayFab: Setting up network callbacks");
            resolveNetworkData = true;
            PlayFabManager.OnDataSaved += DataResetComplete;
            totalDataReset = GameManager.Instance.DeleteAllData(); //Calls PlayFabManager to reset player data
        }
        else
        {
            GameManager.Instance.DeleteAllData(); //Local file reset only
        }

        yield return new WaitForSeconds(1f);

        if (!resolveNetworkData)
        {
            // The counter is set to 0 so this single direct call drops it to -1 and passes the <=
            // 0 check.
            totalDataReset = 0;
            DataResetComplete();
        }
    }
    
    private void DataResetComplete()
    {
        totalDataReset--;
        
        // E.g. a return of 3 needs three OnDataSaved calls, 3 to 2 to 1 to 0, before the reload.
        if (totalDataReset <= 0)
        {
            StopAllCoroutines();

            Debug.Log("Data Reset Complete");
            // Unsubscribed before the scene load so the handler isn't left on the static event.
            PlayFabManager.OnDataSaved -= DataResetComplete;

            BusyScreen.Instance.Hide();

            Debug.Log("Reloading Scene");
            AudioManager.Instance.StopBGM(true);
            SceneManager.LoadScene("Splashscreen");
        }
    }
}
