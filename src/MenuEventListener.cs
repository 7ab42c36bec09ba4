/*
 * Binds one menu's animator and optional CanvasGroup to MenuEventManager's static show and hide
 * events. It reacts only to IDs equal to menuID, except for a forced hide. Subscription is retried
 * every 0.1 seconds until MenuEventManager.Instance exists, and is removed on disable or destroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuEventListener : MonoBehaviour
{
    public string menuID = string.Empty;
    public Animator anim;
    public bool debugOnStart = false;

    public CanvasGroup canvasGroup;

    private void OnEnable(){
        Invoke("SubscribeToManager", 0.1f);
    }

    private void OnDisable(){
        UnsubscribeToManager();
    }

    private void OnDestroy(){
        UnsubscribeToManager();
    }

    private void Start(){
        if (debugOnStart)
        {
            Invoke("ForceShowMenu", 0.5f);
        }
    }

    private void SubscribeToManager(){
        if (MenuEventManager.Instance)
        {
            MenuEventManager.EventShowMenu += ShowMenu;
            MenuEventManager.EventHideMenu += HideMenu;
        }else{
            Invoke("SubscribeToManager", 0.1f);
        }
    }

    private void UnsubscribeToManager(){
        MenuEventManager.EventShowMenu -= ShowMenu;
        MenuEventManager.EventHideMenu -= HideMenu;
    }

    [ContextMenu("ForceShowMenu")]
    private void ForceShowMenu()
    {
        anim.Play("ShowMenu");        
    }

    private void ShowMenu(string ID)
    {
        if(menuID == ID)
        {
            // Without a CanvasGroup only the animation runs. With one, alpha, interactable and
            // blocksRaycasts are also set directly, so the menu is visible and clickable at once.
            if (canvasGroup == null)
            {
                anim.Play("ShowMenu");
                return;
            }

            if (canvasGroup)
            {
                anim.Play("ShowMenu");
                canvasGroup.alpha = 1;
                canvasGroup.interactable = true;
                canvasGroup.blocksRaycasts = true;
            }
        }
    }

    private void HideMenu(string ID, bool? force = false)
    {
        // A true force, as sent by MenuEventManager's forced hide of "", hides every subscribed
        // menu whatever its ID. force must not be null, because .Value is read.
        if(menuID == ID || force.Value)
        {
            Debug.Log("Hiding " + ID);

            if (canvasGroup == null)
            {
                anim.Play("HideMenu");
                return;
            }

            if (canvasGroup)
            {
                anim.Play("HideMenu");
                canvasGroup.alpha = 0;
                canvasGroup.interactable = false;
                canvasGroup.blocksRaycasts = false;
            }
        }
    }
}
