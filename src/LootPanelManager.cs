/*
 * Builds the loot list and keeps it in step with the player's loot. Blocks are created after a 0.2
 * s delay. After that, RefreshAllLoot refreshes every block one frame later and rebuilds the
 * layout; it is called directly or through the OnViewLootMenu and OnUpdateLoot actions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Google2u;

public class LootPanelManager : MonoBehaviour
{
	private static LootPanelManager _instance;
	List<LootBlock> lootBlockList = new List<LootBlock>();

	public GameObject lootBlockTemplate;
	public RectTransform lootRoot;

	public static LootPanelManager Instance
	{
		get {	return _instance; }
	}


	//---------------------------------------------------------------------------------------------------
	// 
	// SINGLETON SETUP
	// 
	//---------------------------------------------------------------------------------------------------

	void Awake()
	{
		if( _instance == null )
		{
			_instance = this;
		}
		else if( _instance != this )
		{
			Destroy( this.gameObject );
		}
	}


	//---------------------------------------------------------------------------------------------------
	// 
	// INITIALIZATION
	// 
	//---------------------------------------------------------------------------------------------------
	
	void Start()
	{
		// Called by name after 0.2 s. Refreshes before then find an empty lootBlockList.
		Invoke("InitializeLootPanelManager", 0.2f);
	}

	void OnEnable()
	{
		// Subscribes to the static action event only while enabled; OnDisable removes the handler,
		// so a disabled panel ignores actions.
		PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
	}

	void OnDisable()
	{
		PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
	}


	void InitializeLootPanelManager()
	{
        // For example, with totalDatabaseLoot of 5 this creates blocks for loot 4, 3, 2 and 1, in
        // that order.
        for (int i = LootDataUtility.totalDatabaseLoot - 1; i >= 1; --i)                                        // Start at the bottom because the 0 in the enum is None (so ignore)
        {
            GameObject temp = Instantiate(lootBlockTemplate, lootRoot.transform);                               // Get template, and set the panel as its parent
            lootBlockList.Add(temp.GetComponent<LootBlock>());                                                  // Add this instance to the List
            temp.GetComponent<LootBlock>().Initialize((Loot)i);                                                   // Subscribe/initialize this Block
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(lootRoot);
    }


    /// <summary>
    /// The extra params are ignored; only two actions trigger a refresh.
    /// </summary>
    public void HandlePlayerAction(PlayerAction action, params string[] param)
    {
    	switch (action)
    	{
    		case PlayerAction.OnViewLootMenu:
    			RefreshAllLoot();
    			break;
    		case PlayerAction.OnUpdateLoot:
    			RefreshAllLoot();
    			break;

    		default:
    			break;
    	}
    }

	//---------------------------------------------------------------------------------------------------
	// REFRESH PANEL
	//---------------------------------------------------------------------------------------------------

	public void RefreshAllLoot()
	{
		// The refresh runs as a coroutine, so it happens the next frame, not during the caller's
		// frame.
		StartCoroutine(RefreshAllLootRoutine());
	}

	IEnumerator RefreshAllLootRoutine()
	{
		// Waits one frame so any loot saved later in the caller's frame is included.
		yield return null;

		for (int i = 0; i < lootBlockList.Count; ++i)
		{
			lootBlockList[i].Refresh();
		}

        LayoutRebuilder.ForceRebuildLayoutImmediate(lootRoot);

		// Stops any other refresh routines on this component that are still waiting, so the
		// refresh calls that were still waiting do not run another pass.
		StopAllCoroutines();
	}
}
