/*
 * Animator state behaviour that logs a localized line from a JSON dialog resource on entry and
 * turns Y or N key presses into Yes or No triggers on the same animator.
 */
using System;
using UnityEngine;

[Serializable]
public class DialogSMB : StateMachineBehaviour
{
    public string path = @"Dialog\DialogData\";
    public string textAssetName;
    public int selectedDialog;
    private Animator anim;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log(dialogString);
        anim = animator;
    }
    // OnStateUpdate emitted every frame

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Input.GetKeyDown(KeyCode.Y))
        {
            AnswerYes();
        }
        else if (Input.GetKeyDown(KeyCode.N))
        {            
            AnswerNo();
        }
    }

    public void AnswerYes()
    {
        // Resetting the opposite trigger first keeps only one answer pending, so the animator
        // cannot take both branches.
        anim.ResetTrigger("No");
        anim.SetTrigger("Yes");
    }

    public void AnswerNo()
    {
        anim.ResetTrigger("Yes");
        anim.SetTrigger("No");
    }

    private string dialogString
    {
            get
        {
            // Backslashes become slashes because Resources.Load expects forward-slash paths; the
            // file is reloaded and parsed on every read, and selectedDialog picks the entry whose
            // text then follows GameManager.language.
            TextAsset textAsset = Resources.Load((path + textAssetName).Replace('\\', '/')) as TextAsset;
            string dialogText = textAsset.text;

            DialogJSON tempDialog = JsonUtility.FromJson<DialogJSON>(dialogText); 
            Dialog chosenDialog = tempDialog.Dialog[selectedDialog];

            return chosenDialog.dialogText;
        }       
    }
}
