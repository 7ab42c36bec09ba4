/*
 * Asks the player once whether ads may be personalized, before the first ad is requested.
 * RequestConsent calls back at once when the answer is already saved; otherwise it shows a yes/no
 * prompt, saves the answer through PlayerDataManager.UpdateConsent (dismissing the prompt counts
 * as no) and then calls back. Ad requests read the answer from
 * PlayerDataManager.hasPersonalizedAds. With no prompt manager in the scene, nothing is saved, the
 * callback runs at once, the ads stay non-personalized and the question comes again next time.
 */
using System;
using UnityEngine;

public class GDPRConsentHandler : MonoBehaviour
{
    private static GDPRConsentHandler _instance;
    public static GDPRConsentHandler Instance { get { return _instance; } }

    [SerializeField]
    private string consentTitle = "YOUR PRIVACY";
    [SerializeField]
    private string consentBody = "Can we show you ads picked for your interests? You can play either way.";

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        if (_instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void RequestConsent(Action onConsentObtained)
    {
        if (PlayerDataManager.Instance.hasAskedForConsent || !GenericPromptManager.Instance)
        {
            onConsentObtained();
            return;
        }

        GenericPromptManager.Instance.ShowGenericPromptMenu(new GenericPromptData(
            consentTitle,
            consentBody,
            null,
            null,
            PopUpColor.TEAL,
            ButtonOption.DOUBLE,
            (bool personalizedAds) =>
            {
                PlayerDataManager.Instance.UpdateConsent(personalizedAds);
                onConsentObtained();
            }), false);
    }
}
