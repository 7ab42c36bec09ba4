using UnityEngine;
using Google2u;
using System.Collections.Generic;

[CreateAssetMenuAttribute]
public class CharacterStats : ScriptableObject {

	//The list of character stats
	public List<Character> statList = new List<Character>();

}
