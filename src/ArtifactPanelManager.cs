/*
 * Builds one ArtifactBlock per artifact entry after a short delay, and re-initializes them all on
 * request. Artifact index 0 is skipped, so list position i holds artifact i + 1; RefreshPanel
 * relies on this mapping.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArtifactPanelManager : MonoBehaviour
{
	public GameObject artifactBlockTemplate;      // The template to use when instantiating new Artifacts
	public RectTransform artifactRoot;            // GameObject to house all new instantiated Artifacts (parent)
	public List<ArtifactBlock> artifactBlockList = new List<ArtifactBlock>();

	private static ArtifactPanelManager _instance;
	public static ArtifactPanelManager Instance
	{
		get
		{
			return _instance;
		}
	}


	//--------------------------------------------------------------------------------------------------------
	// INITIALIZATION
	//--------------------------------------------------------------------------------------------------------
	void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else if (_instance != this)
		{
			Destroy(this.gameObject);
		}
	}

	void Start()
	{
		// Called by name after 0.3 s. Until then artifactBlockList is empty and RefreshPanel does
		// nothing.
		Invoke("InitializeArtifactPanelManager", 0.3f);
	}

	void InitializeArtifactPanelManager()
    {
        // Go through the artifacts, skipping index 0
        for (int i = 1; i < ArtifactDataManager.Instance.artifactData.stats.Count; ++i)
		{
            // Create each new artifact block and subscribe it
			GameObject temp = Instantiate(artifactBlockTemplate, artifactRoot);
			artifactBlockList.Add(temp.GetComponent<ArtifactBlock>());
			temp.GetComponent<ArtifactBlock>().Initialize(i);
            // Artifact 4 is moved to the top only in the layout; its list position, and so the
            // RefreshPanel mapping, is unchanged.
            if(i == 4)
            	temp.GetComponent<RectTransform>().SetAsFirstSibling();
		}

		// Forces the layout group to place the new blocks at once instead of at the next layout
		// pass.
		LayoutRebuilder.ForceRebuildLayoutImmediate(artifactRoot);
	}

	//--------------------------------------------------------------------------------------------------------
	// REFRESH FUNCTIONALITIES
	//--------------------------------------------------------------------------------------------------------

	public void RefreshPanel()
	{
		for (int i = 0; i < artifactBlockList.Count; ++i)
		{
			// Position i maps to artifact i + 1. For example, with 6 stats entries, positions 0 to
			// 4 hold artifacts 1 to 5.
			artifactBlockList[i].Initialize(i + 1);
		}
	}

}
