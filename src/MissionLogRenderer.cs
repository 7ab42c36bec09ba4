using System.Collections.Generic;
using Google2u;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Component that stores the text, icons and display mode for mission logs.
/// </summary>
public class MissionLogRenderer : MonoBehaviour {

    #region MembersI
    [Header("References")]
    /// <summary>
    /// List of gameobjects that correspond to each display mode the log supports. (Show only one type of cell)
    /// </summary>
    public GameObject[] cells;
    /// <summary>
    /// Image to display an icon of the hero involved in the log.
    /// </summary>
    public Image heroIcon;
    /// <summary>
    /// The type of log that determines the designated cell in the prefab to display. (Display logic is hardcoded in the rendering function of the menu)
    /// </summary>
    public MissionLogState logState;
    /// <summary>
    /// Description of the log.
    /// </summary>
    public Text logLabel;
    /// <summary>
    /// Display the value of the log.
    /// </summary>
    public Text logValueLabel;
    /// <summary>
    /// Animation to play on completion of the cell.
    /// </summary>
    public Tweener tweener;
    /// <summary>
    /// Exposed.
    /// Value of the log.
    /// </summary>
    public float logValue;
    #endregion

    #region Methods

    /// <summary>
    /// Initialize parameters of the log.
    /// </summary>
    /// <param name="_logState"></param>
    /// <param name="_heroIcon"></param>
    /// <param name="_logText"></param>
    /// <param name="_logValue"></param>
    public void Initialize(MissionLogState _logState, Sprite _heroIcon, string _logText, float _logValue)
    {
        logValue = _logValue;
        logState = _logState;

        int rendererIndex = (int)logState;
        for (int i = 0; i < cells.Length; i++)
        {
            if (cells[i] != null)
            {
                if (i == rendererIndex)
                {
                    cells[i].SetActive(true);
                }
                else
                {
                    cells[i].SetActive(false);
                }
            }
        }

        if (_heroIcon != null)
        {
            heroIcon.sprite = _heroIcon;
        }

        if (_logText != string.Empty)
        {
            logLabel.text = _logText;
        }

        if (logValueLabel != null)
        {
            if (_logValue > 0)
            {
                logValueLabel.text = string.Format("+{0}", _logValue);
            }
            else
            {
                logValueLabel.text = string.Format("{0}", _logValue);
            }
        }
    }

    /// <summary>
    /// Trigger the rendering of logs and play sound effects based on its value.
    /// </summary>
    public void RenderLog()
    {
        gameObject.SetActive(true);

        if (logValue > 0)
        {
            AudioManager.Instance.Play("event:/UI/Positive");
        }
        else
        {
            AudioManager.Instance.Play("event:/UI/Negative");
        }

        if (tweener != null)
        {
            tweener.DoTween();
        }
    }
    #endregion
}
[System.Serializable]
/// <summary>
/// Component to contain a set of mission logs. Used to render mission progress.
/// </summary>
public class MissionLogSets : ScriptableObject {
    public int size = 32;
    public List<MissionLogDB.rowIds> logs = new List<MissionLogDB.rowIds>();
    public List<float> logValues = new List<float>();
}
