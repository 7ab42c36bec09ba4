using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuEventManager : MonoBehaviour
{	
    private static MenuEventManager _instance;					//Static instance of MenuEventManager which allows it to be accessed by any other script.
    public static MenuEventManager Instance                     //Singleton
    { 
        get { return _instance; } 
    }

    public List<string> menuStack = new List<string>();
    public List<string> backButtonStack = new List<string>();
    private string lastMenu = "";

    //Event that controls showing a menu
    public delegate void DelShowMenu(string menuID);
    public static event DelShowMenu EventShowMenu;

    //Event that controls hiding a menu
    public delegate void DelHideMenu(string menuID, bool? force = false);
    public static event DelHideMenu EventHideMenu;

    private void Awake()
    {
        if (_instance == null){_instance = this;};										//Set singleton, inside void Awake() to initialize this script first, before void Start()
        if (_instance != this){Destroy(this.gameObject); return;};

        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnEnable(){
        Invoke("ShowAllMenusInStack", 0.2f);
    }

    //Shows a menu by using event
    public void ShowMenu(string menuID)
    {        
        lastMenu = menuID;
        EventShowMenu?.Invoke(menuID);
    }

    //Adds a menu to the stack whenever this is used
    public void ShowMenuAndStack(string menuID)
    {
        EventShowMenu?.Invoke(menuID);
        menuStack.Add(menuID);        
    }

    //Hides a menu by using event    
    public void HideMenu(string menuID, bool? force = false)
    {
        if (EventHideMenu != null)
        {
            EventHideMenu(menuID, force);
        }
        menuStack.Remove(menuID);
    }

    public void HideLastMenu()
    {
        if (EventHideMenu != null)
        {
            EventHideMenu(lastMenu);
        }
    }

    public void HideAllMenusInStack(string exception)
    {
        //Conditions that should not be hidden:
        //- exception must be in string form, separated by a pipe ex. "Exception00|Exception01|Exception02|Exception03"
        //- this can be manually tied up with buttons, where each button will call this method as an item function

        for(int i = 0; i < menuStack.Count; i++)
        {
            if (Array.IndexOf(exception.Split('|'), menuStack[i]) < 0)
            {
                Debug.Log("Hiding " + menuStack[i]);
                HideMenu(menuStack[i]);
                i--;
            }
        }
    }

    public void ShowAllMenusInStack()
    {
        for (int i = 0; i < menuStack.Count; i++)
        {
            if (EventShowMenu != null)
            {
                EventShowMenu(menuStack[i]);
            }
        }
    }

    public void ClearMenuStack()
    {
        menuStack = new List<string>();        
    }

    public void AddToMenuStack(string menuStackString)
    {
        menuStack.Add(menuStackString);
    }

    public void RemoveFromMenuStack(string menuStackString)
    {
        menuStack.Remove(menuStackString);
    }

    public void HideCurrentMenu()
    {
        if (menuStack.Count > 0) HideMenu(menuStack[menuStack.Count-1]);
    }


    void OnSceneLoaded(Scene scene, LoadSceneMode loadSceneMode)
    {
        if (scene.buildIndex == 1)
        {
            Invoke("ShowAllMenusInStack", 0.1f);
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnLoadedMenuScene);
            if (menuStack.Count == 0)
            {
                PlayerActionTracker.Instance.ReportAction(PlayerAction.OnLoadedMainHubWithoutEvents);
            }
        }
        else if (scene.buildIndex == 3)
        {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnLoadedIntroScene);
        }
        else if (scene.buildIndex == 4)
        {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnLoadedCombatScene);
        }
    }

    public void ForceShowMainMenu()
    {
        StartCoroutine(ForceHideAllMenus());
        StartCoroutine(DelayedRefreshMainMenu());
    }

    IEnumerator ForceHideAllMenus()
    {
        if(SceneManager.GetActiveScene().name == "Menu")
        {
            HeroPanelManager.Instance.ShowMainView();
            HideMenu("RankUpDialogMenu");
            HideMenu("TechMaxLevelFeedback");
            HideMenu("MissionDetailsMenu");
            HeroPanelManager.Instance.ResetParent();
        }
                

        yield return null;

        HideMenu("", true);
    }

    IEnumerator DelayedRefreshMainMenu()
    {
        yield return null;
        ShowMenu("PlayerResourcesMenu");
        ShowMenu("NavigationMenu");
        ShowMenu("MainHubMenu");

        yield return null;
        ShowMenu("PlayerResourcesMenu");
        ShowMenu("NavigationMenu");
        ShowMenu("MainHubMenu");
    }
}
