/*
 * ScriptableObject asset holding the ordered character metadata entries that CharacterDataUtility
 * reads.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CharacterMetadataList : ScriptableObject {
	public List<CharacterMetadata> list;
}
