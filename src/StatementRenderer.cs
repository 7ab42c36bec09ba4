/*
 * Shows plain unstyled text with a pop sound and the inherited letter-by-letter reveal.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatementRenderer : TextRenderer {

    private string popSound = "event:/Dialog/Pop";

    public override void OnEnable() {
        base.OnEnable();
    }

    public override void OnDisable() {
        base.OnDisable();
    }

    public void Render (string content)
    {       
        dialogLabel.text = content;
        // Activating first lets RenderText start its coroutine at once instead of taking the
        // delayed retry.
        gameObject.SetActive(true);
        AudioManager.Instance.Play(popSound);
        RenderText();
    }
}
