/*
 * Shows one loot type's name, icon and owned count. A type the player owns none of is greyed out
 * and moved to the end. Initialize and Refresh both run SetQuantity and then SetVisibility, so the
 * count and the sorting come from the same read.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootBlock : MonoBehaviour
{
	//
	// Loot Data
	//

	private Loot lootType;
	
	//
	// Elements
	//

	public Text nameLabel;
	public Image lootIcon;

	public Text amountLabel;

	//
	// Materials
	//

	public Material grayscaleMaterial;


	//---------------------------------------------------------------------------------------------------
	// INITIALIZATIONS
	//---------------------------------------------------------------------------------------------------
	
	public void Initialize(Loot _loot)
	{
		lootType = _loot;

		nameLabel.text = LootDataUtility.Instance.GetLootDisplayName(lootType).ToUpper();
		lootIcon.sprite = LootDataUtility.Instance.GetIcon(lootType);

		int temp = SetQuantity();
		SetVisibility(temp);
	}


	// Update its own quantity and visibility
	public void Refresh()
	{
		int temp = SetQuantity();
		SetVisibility(temp);
	}

	/// <summary>
	/// Writes the label as "x" plus the quantity and returns the same value for SetVisibility.
	/// </summary>
	int SetQuantity()
	{
		int temp = LootDataManager.Instance.GetLootQuantity(lootType);
		amountLabel.text = string.Format("x{0}", temp);

		return temp;
	}

	//---------------------------------------------------------------------------------------------------
	// REFRESH
	//---------------------------------------------------------------------------------------------------

	void SetVisibility(int _lootQuantity)
	{
		// Both branches keep the block visible. An owned type gets the default material and moves
		// first; an unowned one gets the grayscale material and moves last. In a full refresh, the
		// last owned block processed ends on top.
		if (_lootQuantity > 0)
		{
			// Set Visibility
			gameObject.SetActive(true);

			// Set Default Material
			lootIcon.material = lootIcon.defaultMaterial;

			// Set Sorting
			gameObject.GetComponent<RectTransform>().SetAsFirstSibling();
		}
		else
		{
			// Set Visibility
			gameObject.SetActive(true);

			// Set Grayscale Material
			lootIcon.material = grayscaleMaterial;

			// Set Sorting
			gameObject.GetComponent<RectTransform>().SetAsLastSibling();
		}
	}
}
