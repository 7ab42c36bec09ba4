/*
 * Editor-created asset of per-tier tables. Every array is indexed by the saved roll tier, so each
 * needs at least maxRollTiers entries.
 */
using UnityEngine;

[CreateAssetMenu]
public class EnigmatronData : ScriptableObject
{
    public int maxRollTiers;
    public int[] enigmatronCost;
    public float[] legendaryHeroChances;
    public float[] medalChances;
    public float[] crystalChances;
    public int[] legendaryHeroQuantities;
    public int[] medalQuantities;
    public int[] crystalQuantities;
    public int[] lootQuantities;
}
