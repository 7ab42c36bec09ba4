/*
 * Singleton that runs the warp-travel transition.
 */
using UnityEngine;
using PathologicalGames;

public class LightSpeedManager : MonoBehaviour {

    private static LightSpeedManager _instance;
    public static LightSpeedManager Instance
    {
        get
        {
            return  _instance;
        }
    }

    public Animator anim;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (this != _instance)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// The sequence plays the warp animation and sets forceRealTime. After 1 s it clears the level,
    /// and after 1.5 s HideLightSpeed ends the animation and reloads the combat scene.
    /// </summary>
    public void ShowLightSpeed()
    {
        // A trigger left set by an earlier run is cleared so it cannot end this one early.
        anim.ResetTrigger("EndLightSpeed");
        anim.Play("ShowLightSpeed");
        CombatManager.forceRealTime = true;
        SpawnManager.Instance.Invoke("ClearLevel", 1);
        BattleTeamManager.Instance.PlayTravelFormation();
        Invoke("HideLightSpeed", 1.5f);
    }

    public void HideLightSpeed()
    {
        anim.SetTrigger("EndLightSpeed");
        CombatManager.forceRealTime = false;
        CombatManager.Instance.OnCombatSceneLoaded();
    }

    public void AnimEvent_ShuffleBackground()
    {
    }

    public void SpeedUp()
    {
        // Sets global time scale to 3 and SpeedDown back to 1; nothing here calls them.
        Time.timeScale = 3;
    }

    public void SpeedDown()
    {
        Time.timeScale = 1;
    }


}
