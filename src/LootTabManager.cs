/*
 * Switches between the artifact and loot tab panels. Exactly one panel is active at a time, and
 * its tab button is disabled so only the other tab can be clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LootTabManager : MonoBehaviour
{
	//---------------------------------------------------------------------------------------------------
	// ELEMENTS
	//---------------------------------------------------------------------------------------------------
	[Header("Tabs")]
	public Button artifactTabButton;
	public Button lootTabButton;

	public GameObject artifactTabPanel;
	public GameObject lootTabPanel;

    private void OnEnable()
    {
        // Each time this object is enabled, the view resets to the artifact tab.
        ShowArtifactPanel();
    }

    //---------------------------------------------------------------------------------------------------
    // TAB SWITCHING
    //---------------------------------------------------------------------------------------------------

    public void ShowArtifactPanel()
	{
		artifactTabPanel.SetActive(true);
		artifactTabButton.interactable = false;

		lootTabPanel.SetActive(false);
		lootTabButton.interactable = true;
	}

	public void ShowLootPanel()
	{
		artifactTabPanel.SetActive(false);
		artifactTabButton.interactable = true;

		lootTabPanel.SetActive(true);
		lootTabButton.interactable = false;
	}

}
