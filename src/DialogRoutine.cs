/*
 * Dialog presentation types. DialogStyle bundles a speaker name, tag color, portrait, text color
 * and size, and text, bubble and orientation settings. The enums choose the end action, the
 * interaction mode, the layout position, menu show or hide events and the active state. DialogJSON
 * is a serializable wrapper around an array of Dialog entries.
 */
using UnityEngine;

public struct DialogStyle
{
    public string speakerName;
    public ColorType tagColor;
    public Sprite portrait;
    public Color textColor;
    public int textSize;

    public TextEffect textEffect;
    public BubbleEffect bubbleEffect;
    public DialogOrientation dialogOrientation;
}

public enum DialogEndAction
{
    Nothing,
    Save_Trigger_Progress,
    Start_New_Task,
    Add_Task_Progress,
    End_Task_And_Save_Trigger_Progress,
    End_Task
}

public enum DialogInteractionMode
{
    Panel,
    Dimmed,
    Clear,
    Free,
    MaskSpot,
    MaskScreen
}

public enum DialogLayout
{
    Threaded,
    Top,
    Mid,
    Bottom,
    Hidden
}

public enum DialogMenuEvent
{
    None,
    Show,
    Hide
}

public enum DialogOrientation
{
    Left,
    Right
}

public enum DialogState
{
    Active,
    Inactive
}

#region Classes
///<summary>
///Stores the dialogs
///</summary>
[System.Serializable]
public struct DialogJSON
{
    /// <summary>
    /// The field shares its type's name. Serializers that match by field name expect this exact
    /// key, so renaming it changes the data format.
    /// </summary>
    public Dialog[] Dialog;
}
#endregion
