/*
 * Shows a "+value" stat increase label with an optional background skrim, on or off depending on
 * the value and context. Each Initialize overload formats its number and enables both graphics
 * only when the value is non-zero. UpdateRender then sets their colors, but only while rendering
 * is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelUpDeltaRenderer : MonoBehaviour
{
    public Image skrim;
    public Text valueText;

    /// <summary>
    /// Set by Initialize or DisableRender and gates UpdateRender, so colors are not applied to a
    /// hidden label.
    /// </summary>
    private bool updateRenderEnabled;

    public void Initialize(float _value, HeroCard _heroCard)
    {
        // Disable Fore Text if card is not maxed level and it is the menu scene
        if (_heroCard.GetLevelProgressFillAmount() == 1f || SceneManager.GetActiveScene().name == "Game")
        {
            // Whole values drop their decimals: 3 formats to "3.00", ending in "00", and shows
            // "+3", while 2.5 shows "+2.50".
            if (string.Format("{0:0.00}", _value).EndsWith("00"))
            {
                valueText.text = string.Format("+{0:0}", _value);
            }
            else
            {
                valueText.text = string.Format("+{0:0.00}", _value);
            }

            // A tiny non-zero value like 0.001 still shows, as "+0", because this test uses the
            // raw value and not the rounded text.
            if (_value != 0)
            {
                updateRenderEnabled = true;
            }
            else
            {
                updateRenderEnabled = false;
            }
        }
        else
        {
            updateRenderEnabled = false;
        }

        valueText.enabled = updateRenderEnabled;
        // The skrim is optional; every method tolerates it being unassigned.
        if (skrim)
            skrim.enabled = updateRenderEnabled;
    }

    public void Initialize(int _value)
    {
        valueText.text = string.Format("+{0}", _value);

        if(_value != 0)
        {
            updateRenderEnabled = true;
        }
        else
        {
            updateRenderEnabled = false;
        }

        valueText.enabled = updateRenderEnabled;
        if (skrim)
            skrim.enabled = updateRenderEnabled;
    }

    public void Initialize(float _value)
    {
        valueText.text = string.Format("+{0}", _value);

        if (_value != 0)
        {
            updateRenderEnabled = true;
        }
        else
        {
            updateRenderEnabled = false;
        }

        valueText.enabled = updateRenderEnabled;
        if (skrim)
            skrim.enabled = updateRenderEnabled;
    }

    public void DisableRender()
    {
        updateRenderEnabled = false;
        valueText.enabled = updateRenderEnabled;
        if (skrim)
            skrim.enabled = updateRenderEnabled;
    }

    /// <summary>
    /// Called repeatedly to fade the label; has no effect after DisableRender or a zero-valued
    /// Initialize.
    /// </summary>
    public void UpdateRender(Color textOpacity, Color skrimOpacity)
    {
        if (updateRenderEnabled)
        {
            valueText.color = textOpacity;
            if (skrim)
                skrim.color = skrimOpacity;
        }
    }
}
