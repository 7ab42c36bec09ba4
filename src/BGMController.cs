/*
 * Switches FMOD background music as PlayerActionTracker reports scene and battle changes, and
 * listens only while this component is enabled.
 */
using UnityEngine;

public class BGMController : MonoBehaviour
{
    void OnEnable()
    {
        PlayerActionTracker.OnPlayerAction += OnPlayerAction;
    }

    void OnDisable()
    {
        PlayerActionTracker.OnPlayerAction -= OnPlayerAction;
    }

    void OnPlayerAction(PlayerAction action, params string[] param)
    {
        switch (action)
        {
            case PlayerAction.OnLoadedMenuScene:
                AudioManager.Instance.PlayBGM("event:/BGM/ThemeBGM");
                break;

            case PlayerAction.OnLoadedCombatScene:
                AudioManager.Instance.SetBGMVolume(1, 0);
                AudioManager.Instance.PlayBGM("event:/BGM/CombatBGM");
                break;

            case PlayerAction.OnQuitCombatScene:
                // Leaving combat and moving into combat both hard-stop the current track, so the
                // next scene's load event starts fresh music.
                AudioManager.Instance.StopBGM(hardstop: true);
                break;

            case PlayerAction.OnTransitionToCombatScene:
                AudioManager.Instance.StopBGM(hardstop: true);
                break;

            case PlayerAction.OnBeginBossBattle:
                // Boss music takes over from combat music with no explicit stop first.
                AudioManager.Instance.PlayBGM("event:/BGM/BossCombatBGM");
                break;

            case PlayerAction.OnLoadedIntroScene:
                // Loading the intro scene leaves whatever music is playing unchanged.
                break;
        }
    }
}
