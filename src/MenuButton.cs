using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//Used as a universal button script for our UI Buttons
public class MenuButton : ButtonBehaviour
{        
    public void ShowMenu(string menuID)
    {
        MenuEventManager.Instance.ShowMenu(menuID);
    }

    public void ShowMenuAndStack(string menuID)
    {
        MenuEventManager.Instance.ShowMenuAndStack(menuID);
    }

    public void HideMenu(string menuID)
    {
        MenuEventManager.Instance.HideMenu(menuID);
    }

    public void HideAllMenusInStack(string exception)
    {
        //exception should be a list of string separated by a pipe
        MenuEventManager.Instance.HideAllMenusInStack(exception);
    }

    public void HideCurrentMenu()
    {
        MenuEventManager.Instance.HideCurrentMenu();
    }
    
}
