/*
 * Reveals a Text label's content one character per step with a tick sound and a pause after
 * sentence punctuation, then sets renderEnded. Subclasses put content into dialogLabel and call
 * RenderText; a DialogMenu player action while enabled jumps straight to the full text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextRenderer : MonoBehaviour {

    public Text dialogLabel;
    protected string finalString = string.Empty;
    string tickSound = "event:/Dialog/Tick";
    [HideInInspector]
    public bool renderEnded;

    public virtual void OnEnable() {
        DialogMenu.OnPlayerAction += SkipRenderTextRoutine;
    }

    public virtual void OnDisable() {
        DialogMenu.OnPlayerAction -= SkipRenderTextRoutine;
    }

    public void RenderText ()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine (RenderTextRoutine ());
        }
        else
        {
            // Coroutines cannot start on an inactive object, so one retry is scheduled; if
            // DelayedRender still finds it inactive, nothing is revealed.
            Invoke("DelayedRender", 0.3f);
        }
    }

    public void DelayedRender ()
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine (RenderTextRoutine ());
        }
    }

    public IEnumerator RenderTextRoutine ()
    {
        int i = 1;
        
        finalString = dialogLabel.text;
        // Turns literal backslash-n sequences from the data into real line breaks before
        // revealing.
        finalString = finalString.Replace("\\n", System.Environment.NewLine);

        while (true)
        {
            if (i < finalString.Length - 1)
            {
                // Pauses 0.4 s when the character two places behind the reveal point is '.', '!'
                // or '?'; index 0 is never checked.
                if(i-2 > 0 && i-2 < (finalString.Length  -1))
                {                
                    if (finalString[i - 2] == '.')
                    {
                        yield return new WaitForSeconds(0.4f);
                    }
                    else if (finalString[i - 2] == '!')
                    {
                        yield return new WaitForSeconds(0.4f);
                    }
                    else if (finalString[i - 2] == '?')
                    {
                        yield return new WaitForSeconds(0.4f);
                    }
                }

                // Continue loop as normal

                string displayString = finalString.Insert (i, "<color=#00000000>");
                // Everything from i on stays in the layout but is drawn fully transparent, so
                // words do not jump between lines as they appear; i = 1 shows only the first
                // character.
                displayString += "</color>";
                dialogLabel.text = displayString;
                AudioManager.Instance.Play(tickSound);

                i++;
            }
            else
            {
                dialogLabel.text = finalString;
                renderEnded = true;
                StopAllCoroutines ();
            }

            yield return new WaitForSeconds (0.001f);
        }   
    }

    public void SkipRenderTextRoutine ()
    {
        StopAllCoroutines();
        dialogLabel.text = finalString;
        renderEnded = true;
    }
}
