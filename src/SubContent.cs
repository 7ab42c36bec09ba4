/*
 * Serializable data for one block under a bulletin page: an optional image chosen by load type, a
 * list of body strings, alignment, font size and spacing. BulletinManager passes each block, with
 * the page's text index, to a pooled SubcontentRenderer.
 */
using Google2u;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct SubContent
{
    public ImageLoadType imageLoadType;
    public bool hasImage;
    public string imagePath;
    public CharacterNameDB.rowIds hero;
    public Loot loot;
    public float imageHeight;

    public TextAnchor textAlignment;
    public int fontSize;
    public List<string> bodyText;

    public int topMargin;
    public float contentSpacing;


    /// <summary>
    /// The font size arrives as textSize and is stored in fontSize; every field is assigned, as a
    /// struct constructor requires.
    /// </summary>
    public SubContent(ImageLoadType imageLoadType, bool hasImage, string imagePath, CharacterNameDB.rowIds hero, Loot loot, float imageHeight, int textSize, TextAnchor textAlignment, List<string> bodyText, int topMargin, float contentSpacing)
    {
        this.hasImage = hasImage;
        this.imageLoadType = imageLoadType;
        this.imagePath = imagePath;
        this.hero = hero;
        this.loot = loot;
        this.imageHeight = imageHeight;
        this.fontSize = textSize;
        this.textAlignment = textAlignment;
        this.bodyText = bodyText;
        this.topMargin = topMargin;
        this.contentSpacing = contentSpacing;
    }

}
