/*
 * Describes one news post in sections: title, subtitle, time, feature image, background, hood,
 * content panel background, expandable content and info button. Most sections are switched on by a
 * has- flag, but the background has no such flag. includeVersion and excludeVersion work with
 * filterDelivery to pick which game versions get the post.
 */
using System.Collections.Generic;
using UnityEngine; 

/// <summary>
/// Not marked Serializable, so Unity neither shows it in the Inspector nor saves it as a field of a
/// serialized object.
/// </summary>
public struct NewsPacket
{
    public int days;
    public int hours;
    public bool useEnglishOnly;

    public VersionFilterType filterDelivery;
    public List<string> includeVersion;
    public List<string> excludeVersion;

    // TITLE
    public bool hasTitle;
    public List<string> titleLabel;
    public Color titleColor;

    // SUBTITLE
    public bool hasSubtitle;
    public List<string> subtitleLabel;
    public Color subtitleLabelColor;

    // TIME
    public bool hasTime;
    public bool usePlayfabTimestamp;
    public string timeLabel;
    public Color timeLabelColor;

    // FEATURE
    public ImageLoadType imageLoadType;
    public bool hasFeatureImage;
    public string featureImagePath;
    public Google2u.CharacterNameDB.rowIds featureHero;
    public Loot featureLoot;
    public float featureImageHeight;
    public float featureImageOffset;

    // BACKGROUND
    public BGLoadType bgLoadType;
    public string bgName;
    public Color bgColor;
    public float bgAnchor;
    public float bgPivot;

    // HOOD
    public bool hasHood;
    public Color hoodColor;
    public float hoodHeight;

    // PANEL BG
    public bool hasContentBG;
    public Color contentPanelBGColor;
    public float contentBGHeight;

    // CONTENT
    public bool isExpandable;
    public float expandThreshold;
    public List<SubContent> subcontents;

    // BUTTON
    public bool hasInfoButton;
    public LinkMode linkMode;
    public string infoButtonLink;
}
