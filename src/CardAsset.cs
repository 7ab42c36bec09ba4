/*
 * A card list classification, plus a struct for a row-and-column cell position.
 */
using UnityEngine;

/// <summary>
/// Used to classify cards based on their position and intended use.
/// </summary>
public enum CardListType { Team, Collection, Combat}

public struct CellCoordinates
{
    public int row;
    public int col;
}
