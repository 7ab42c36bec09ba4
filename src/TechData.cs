using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TechData : ScriptableObject{
	//The datas for the tiers be set when creating data, find in the scriptable
	public List<TierData> tiers = new List<TierData> ();
}
