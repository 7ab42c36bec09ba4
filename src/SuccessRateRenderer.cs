/*
 * Shows a running success rate: InitializeSuccessRate sets the start value, then
 * MissionResultsManager calls UpdateSuccessRate once per rendered log to add its delta, clamp, and
 * play feedback.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuccessRateRenderer : MonoBehaviour {

    public Text successRateLabel;

    /// <summary>
    /// Display only; the success roll in MissionResultsManager sums log values without this clamp.
    /// </summary>
    float currentSuccessRate;

    //General feedback plus three feedbacks for different success kinds (ie positive, negative, and special logs)
    public Tweener generalFeedback;
    public Tweener positiveFeedback;
    public Tweener negativeFeedback;
    public Tweener specialFeedback;

    //Initialize the success rate meter
    public void InitializeSuccessRate(float initRate)
    {
        this.currentSuccessRate = initRate;
        // N0 rounds to no decimals with group separators, so 72.6 shows as 73.
        successRateLabel.text = currentSuccessRate.ToString("N0");
    }

    public void UpdateSuccessRate(float rateDelta, MissionLogState state)
    {
        // Clamped to 0 to 99 after every step, so 95 + 10 shows 99 and a later -5 shows 94, though
        // the raw sum is 100.
        currentSuccessRate = Mathf.Clamp(currentSuccessRate + rateDelta, 0f, 99);
        Debug.Log(currentSuccessRate);
        successRateLabel.text = currentSuccessRate.ToString("N0");

        //General success rate tweener
        generalFeedback.DoTween();

        switch (state)
        {
            // NULL and any other state get only the general tween.
            default:
                break;

            case MissionLogState.POSITIVE:
                positiveFeedback.gameObject.SetActive(true);
                break;

            case MissionLogState.NEGATIVE:
                negativeFeedback.gameObject.SetActive(true);
                break;

            case MissionLogState.SPECIAL:
                specialFeedback.gameObject.SetActive(true);
                break;
        }
    }
}
