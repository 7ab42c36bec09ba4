/*
 * Styles and shows a speaker dialog box from a DialogStyle, plays a pop sound and starts the
 * inherited letter-by-letter reveal; clicks on the box or its skip button are forwarded to
 * DialogMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogRenderer : TextRenderer {

    public Text nameLabel;
    public Image portrait;

    public GameObject[] colors;
    public Material wobblyTextMat;
    public GameObject[] bubbles;

    public GameObject skipTutorialRoot;
    public Text skipTutorialLabel;

    private string popSound = "event:/Dialog/Pop";

    public override void OnEnable() {
        base.OnEnable();
    }

    public override void OnDisable() {
        base.OnDisable();
    }

    public void Render (string content, DialogStyle dialogStyle, bool? showSkipTutorial = false)
    {       
        nameLabel.text = dialogStyle.speakerName.ToUpper();
        dialogLabel.text = content;
        portrait.sprite = dialogStyle.portrait;

        // The tagColor enum value is used as an index: only the colors entry at that position
        // stays active, and a value outside the array leaves all of them off.
        int selectedIndex = (int)dialogStyle.tagColor;
        for (int i = 0; i < colors.Length; i++)
        {
            if (selectedIndex == i)
            {
                colors[i].SetActive(true);
            }
            else
            {
                colors[i].SetActive(false);
            }
        }

        dialogLabel.color = dialogStyle.textColor;
        dialogLabel.fontSize = dialogStyle.textSize;

        // Right means that the character is on the right side of the screen
        if (dialogStyle.dialogOrientation == DialogOrientation.Right)
        {
            // Flipping the root mirrors the layout for a right-side speaker; the labels are turned
            // back so their text still reads forward, and the portrait's world rotation is reset
            // so it is not mirrored.
            transform.Rotate(Vector3.up * 180);
            nameLabel.transform.Rotate(Vector3.up * 180);
            dialogLabel.transform.Rotate(Vector3.up * 180);
            skipTutorialLabel.transform.Rotate(Vector3.up * 180);
            portrait.transform.rotation = Quaternion.identity;
        }

        // Each pass hides bubble i and then re-enables the chosen one (1 for wobbly, 2 for
        // chromatic, otherwise 0), so after the loop only that bubble is on.
        for (int i = 0; i < bubbles.Length; i++)
        {
            bubbles[i].SetActive(false);

            if (dialogStyle.bubbleEffect == BubbleEffect.Wobbly)
            {
                bubbles[1].SetActive(true);
            }
            else if (dialogStyle.bubbleEffect == BubbleEffect.Chromatic)
            {
                bubbles[2].SetActive(true);
            }
            else
            {
                bubbles[0].SetActive(true);
            }
        }

        skipTutorialRoot.SetActive(showSkipTutorial.Value);

        gameObject.SetActive(true);
        AudioManager.Instance.Play(popSound);
        RenderText();
    }

    public void Interact ()
    {
        DialogMenu.Instance.NextResponse();
    }

    public void SkipTutorial ()
    {
        DialogMenu.Instance.EndTutorial();
    }
}
