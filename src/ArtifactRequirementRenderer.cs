using UnityEngine;
using UnityEngine.UI;

public class ArtifactRequirementRenderer : MonoBehaviour
{
    public Image icon;
    public Text  quantityLabel;

    public void InitializeRenderer(ArtifactRequirementType type, int cost, Loot? loot = Loot.None)
    {
        int resourceQuantity = 0;
        if (type == ArtifactRequirementType.LOOT)               // Loot
        {
            icon.sprite = LootDataUtility.Instance.GetIcon(loot.Value);                         // Get the right icon for the loot
            resourceQuantity = LootDataManager.Instance.GetLootQuantity(loot.Value);    // Get how much that loot the player currently has

            if (cost == 0)                                                                      // It this loot has a cost of 0 (doesnt need it) then deactivate this block 
                gameObject.SetActive(false);
            else
                gameObject.SetActive(true);
        }
        else if (type == ArtifactRequirementType.HEXCOIN)       // Hexcoin
        {
            resourceQuantity = PlayerDataManager.Instance.GetPlayerGold();              // Get the quantity the player currently has
        }
        else if (type == ArtifactRequirementType.MEDAL)         // Medal
        {
            resourceQuantity = LootDataManager.Instance.GetLootQuantity(Loot.Medal);    // Get how much the player currenlty has
        }

        if (resourceQuantity >= cost)                                  // Player is able to afford requirement
        {
            quantityLabel.text = string.Format("{0}/ {1}", resourceQuantity, cost);
        }
        else                                                           // Player does not have enough of the requirement
        {
            quantityLabel.text = string.Format("<color=red>{0}</color> /{1}", resourceQuantity, cost); 
        }
    }

}
