/*
 * The tech menu's panel: one TechBlock per tier of each tech line (LIFE, BOOM, PLASMA), built from
 * TechDataManager's data. RefreshTechPanelManager builds the blocks on its first call and redraws
 * them from the saved levels, selection and the player's resources on every call, made each time the player
 * opens the party page that holds the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TechPanelManager : MonoBehaviour
{
    public GameObject techBlockTemplate;          // The template to use when instantiating new TechBlocks
    public RectTransform lifeTechRoot;            // Parent of the LIFE line's blocks
    public RectTransform boomTechRoot;            // Parent of the BOOM line's blocks
    public RectTransform plasmaTechRoot;          // Parent of the PLASMA line's blocks

    private List<TechBlock> techBlockList = new List<TechBlock>();

    private static TechPanelManager _instance;
    public static TechPanelManager Instance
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
        // Waits for the data managers to load the tech and resource data.
        Invoke("RefreshTechPanelManager", 0.3f);
    }

    void OnEnable()
    {
        PlayerActionTracker.OnPlayerAction += HandlePlayerAction;
    }

    void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= HandlePlayerAction;
    }

    void HandlePlayerAction(PlayerAction action, params string[] param)
    {
        if (action == PlayerAction.OnViewPartyMenu)
        {
            RefreshTechPanelManager();
        }
    }

    void BuildTechLine(TechType techType, TechData techData, RectTransform techRoot)
    {
        for (int i = 0; i < techData.tiers.Count; i++)
        {
            GameObject temp = Instantiate(techBlockTemplate, techRoot);
            temp.name = string.Format("{0}TechBlock ({1})", techType, i);
            temp.SetActive(true);

            TechBlock techBlock = temp.GetComponent<TechBlock>();
            techBlock.techType = techType;
            techBlock.tierIndex = i;
            techBlockList.Add(techBlock);
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(techRoot);
    }

    //--------------------------------------------------------------------------------------------------------
    // REFRESH FUNCTIONALITIES
    //--------------------------------------------------------------------------------------------------------

    public void RefreshTechPanelManager()
    {
        if (techBlockList.Count == 0)
        {
            BuildTechLine(TechType.LIFE, TechDataManager.Instance.lifeTechData, lifeTechRoot);
            BuildTechLine(TechType.BOOM, TechDataManager.Instance.boomTechData, boomTechRoot);
            BuildTechLine(TechType.PLASMA, TechDataManager.Instance.plasmaTechData, plasmaTechRoot);
        }

        for (int i = 0; i < techBlockList.Count; i++)
        {
            techBlockList[i].InitializeTechBlock(techBlockList[i].techType, techBlockList[i].tierIndex);
        }
    }
}
