/*
 * Two color enumerations: the five colored block kinds, and piece colors including None and Black.
 */
using UnityEngine;

[System.Serializable]
public enum ColorBlockType
{
    RedBlock,
    BlueBlock,
    GreenBlock,
    YellowBlock,
    PurpleBlock
}

[System.Serializable]
public enum ColorType
{
    None,
    Red,
    Green,
    Blue,
    Yellow,
    Purple,
    Black
}
