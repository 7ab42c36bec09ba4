/*
 * Applies one SubContent entry to a label, an optional image and a vertical layout. Text,
 * alignment and font size go to the label, and spacing and top padding go to the layout. The
 * sprite comes from a resource path or from one of two atlas utilities, depending on the entry's
 * load type.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubcontentRenderer : MonoBehaviour
{
    public VerticalLayoutGroup layoutGroup;
    public Image image;
    public LayoutElement imageLayout;
    public Text label;

    /// <summary>
    /// language is used as an index into bodyText, so it must fall within that array's bounds.
    /// </summary>
    public void RenderSubcontent(SubContent subContent, int language)
    {
        label.text = subContent.bodyText[language];

        label.alignment = subContent.textAlignment;
        label.fontSize = subContent.fontSize;
        label.resizeTextMaxSize = subContent.fontSize;

        layoutGroup.spacing = subContent.contentSpacing;
        layoutGroup.padding.top = subContent.topMargin;

        // When hasImage is false the image is only hidden, and the switch below still assigns it a
        // sprite.
        image.gameObject.SetActive(subContent.hasImage);

        switch (subContent.imageLoadType)
        {
            case ImageLoadType.Path:
                image.sprite = Resources.Load<Sprite>(subContent.imagePath);
                break;

            case ImageLoadType.HeroAtlas:
                image.sprite = CharacterDataUtility.Instance.GetCard(subContent.hero);
                break;

            case ImageLoadType.LootAtlas:
                image.sprite = LootDataUtility.Instance.GetIcon(subContent.loot);
                break;

            default:
                Debug.LogError("Unhandled Type");

                break;
        }

        imageLayout.preferredHeight = subContent.imageHeight;
    }
}
