/*
 * Asset holding the campaign's chapters in map order, created from the editor's Create menu.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu]
public class ChapterData : ScriptableObject
{
    public List<Chapter> chapters = new List<Chapter>();
}
