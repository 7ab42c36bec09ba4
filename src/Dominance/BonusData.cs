/*
 * Holds the shop's tuning values: base costs indexed by each Bonus value's integer and the max-HP
 * increase, with price growing linearly with how often that bonus was bought.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Google2u;
using PathologicalGames;


namespace Dominance
{
    public class BonusData : ScriptableObject
    {

        [SerializeField] private int _maxHpUpValue = 100;
        public int maxHpUpValue { get { return _maxHpUpValue; } }


        public List<int> bonusBaseCost = new List<int>(System.Enum.GetNames(typeof(Bonus)).Length);


        public int GetCost(Bonus b)
        {
            int cost = bonusBaseCost[(int)b];
            int multiplier = DominanceShop.Instance.bonusPurchased[b] + 1;
            // Example: base cost 50 after two purchases gives 50 * 3 = 150.
            return Mathf.CeilToInt(multiplier*cost);
        }

    }

}
