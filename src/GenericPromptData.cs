/*
 * Holds the content of one generic prompt: title, body, optional value, image, color, buttons, and
 * the callback that receives the answer. The two constructors differ in where the color sits and
 * in how the image is given. Each one sets the other image field to null, so only one image source
 * is ever filled.
 */
using UnityEngine;

public struct GenericPromptData
{
    public string title;
    public string body;
    public string value;
    public string promptSpriteName;
    public Sprite promptSprite;
    public PopUpColor popUpColor;
    public ButtonOption buttonOption;
    public PromptDelegate PromptCallback;

    public GenericPromptData(string _title, string _body, string _value = null, string _promptSpriteName = null, PopUpColor _popUpColor = PopUpColor.RED, ButtonOption _buttonOption = ButtonOption.SINGLE, PromptDelegate _PromptCallback = null)
    {
        title = _title;
        body = _body;
        value = _value;
        promptSpriteName = _promptSpriteName;
        promptSprite = null;
        popUpColor = _popUpColor;
        buttonOption = _buttonOption;
        PromptCallback = _PromptCallback;
    }

    /// <summary>
    /// Takes a Sprite instead of a sprite name, so the color argument comes fourth here.
    /// </summary>
    public GenericPromptData(string _title, string _body, string _value, PopUpColor _popUpColor, Sprite _promptSprite = null, ButtonOption _buttonOption = ButtonOption.SINGLE, PromptDelegate _PromptCallback = null)
    {
        title = _title;
        body = _body;
        value = _value;
        promptSpriteName = null;
        promptSprite = _promptSprite;
        popUpColor = _popUpColor;
        buttonOption = _buttonOption;
        PromptCallback = _PromptCallback;
    }
}
