/*
 * Switches on effectRoot when the seasonal event named by effectName is running. It checks the
 * active event's eventFolder once on enable and, while enabled, listens for OnEnableEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuEffect : MonoBehaviour
{
    public string effectName;

    public GameObject effectRoot;

    private void OnEnable(){        
        SeasonalEventManager.OnEnableEvent += HandleEvent;
        CheckEvent();
    }

    private void OnDisable(){
        SeasonalEventManager.OnEnableEvent -= HandleEvent;
    }

    /// <summary>
    /// Only the first argument is compared, and this handler only ever turns the root on.
    /// </summary>
    private void HandleEvent(params string[] param){
        if(param[0] == effectName)
        {
            effectRoot.SetActive(true);
        }
    }

    private void CheckEvent(){
        if (SeasonalEventManager.Instance && SeasonalEventManager.Instance.state == SeasonalEventStatus.Active)
        {
            if (SeasonalEventManager.Instance.eventData.eventFolder == effectName){
                effectRoot.SetActive(true);
            }
        }
    }
}
