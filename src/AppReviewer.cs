using UnityEngine;
using Google2u;

public class AppReviewer
{
    
    public static bool isReviewable
    {
        get
        {
            if(Application.internetReachability != NetworkReachability.NotReachable)
            {
                return true;
            }

            return false;
        }
    }

    public static void RequestReview()
    {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.LogWarning("No network. Review request cancelled");
            return;
        }

        Debug.Log("Requesting Review");

#if UNITY_IOS

        UnityEngine.iOS.Device.RequestStoreReview();

#elif UNITY_EDITOR

        Debug.Log("Requesting in-editor review");
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.RateUs).GetStringDataByIndex(GameManager.language), PromptsDB.Instance.GetRow(PromptsDB.rowIds.RateUsDescription).GetStringDataByIndex(GameManager.language), null, null, PopUpColor.VIOLET, ButtonOption.DOUBLE, AndroidCallback));

#elif UNITY_ANDROID

        Debug.Log("Requesting Android store review");
        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(PromptsDB.Instance.GetRow(PromptsDB.rowIds.RateUs).GetStringDataByIndex(GameManager.language), PromptsDB.Instance.GetRow(PromptsDB.rowIds.RateUsDescription).GetStringDataByIndex(GameManager.language), null, null, PopUpColor.VIOLET, ButtonOption.DOUBLE, AndroidCallback));

#endif
    }

    public static void AndroidCallback(bool result)
    {
        if(result)
        {
            Application.OpenURL(GameSettings.googleStorePage);
        }
    }
}
