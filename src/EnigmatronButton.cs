/*
 * Menu button that opens the Enigmatron shop and shows the timer text set by the shop's countdown.
 */
using UnityEngine;
using UnityEngine.UI;

//Child Class of Button Behaviour
public class EnigmatronButton : ButtonBehaviour {
    [SerializeField]
    private Text timerLabel;

    public void ShowEnigmatron()
    {
        Enigmatron.Instance.ShowEnigmatron();
    }

    public void SetTimerLabel(string timeString)
    {
        timerLabel.text = timeString;
    }
}
