/*
 * Steps through an array of story scenes behind a transition animation, then leaves for the Game
 * or Menu scene. Next and previous requests only change storyProgress and start the transition.
 * OnAnimPlayCurrentScene must then be called at the animation's switch point; it shows the scene
 * at that index, or ends the story once the index passes the last scene. isLoading blocks further
 * requests from the first request until that call.
 */
using UnityEngine;

public class StoryController : MonoBehaviour
{
  enum StoryScene { Intro, SeasonEnd }

  bool isLoading = false;

  /// <summary>
  /// Starts at -1 so the first LoadNextScene, from Start, moves to scene 0.
  /// </summary>
  int storyProgress = -1;

  [Header("Setup")]
  [SerializeField] StoryScene storyScene = StoryScene.Intro;
  [SerializeField] GameObject[] scenes = null;
  [SerializeField] Animator transitionAnim = null;

  [Space]
  [Header("Next Level Data")]
  [SerializeField] LevelData levelData = null;

  [Space]
  [Header("Start Action")]
  public string startBGM = "MarchLoop";

  void Start()
  {
    if (startBGM != string.Empty) AudioManager.Instance.PlayBGM("event:/BGM/" + startBGM);
    LoadNextScene();
  }

  public void LoadNextScene()
  {
    if (!isLoading)
    {
      isLoading = true;
      storyProgress++;
      transitionAnim.Play("Transition");
    }
  }

  public void LoadPreviousScene()
  {
    // Checked before isLoading, so at scene 0 the error sound plays even during a transition.
    if (storyProgress == 0)
    {
      AudioManager.Instance.Play("event:/UI/Error");
    }
    else
    {
      if (!isLoading)
      {
        isLoading = true;
        storyProgress--;
        transitionAnim.Play("Transition");
      }
    }
  }

  public void OnAnimPlayCurrentScene()
  {
    DeactivateAllScenes();

    // With three scenes, index 3 ends the story; isLoading stays true, so later requests are
    // ignored.
    if (storyProgress < scenes.Length)
    {
      scenes[storyProgress].SetActive(true);
      isLoading = false;
    }
    else
    {
      EndStory();
    }
  }

  void DeactivateAllScenes()
  {
    for (int i = 0; i < scenes.Length; i++)
    {
      if (scenes[i].activeSelf) scenes[i].SetActive(false);
    }
  }

  public void Skip()
  {
    EndStory();
  }

  void EndStory()
  {
    switch (storyScene)
    {
      case StoryScene.Intro:
        HandleIntroEnd();
        break;
      case StoryScene.SeasonEnd:
        HandleSeasonEnd();
        break;
      default:
        Debug.LogError("Unhandled StoryScene in StoryController");
        break;
    }
    
  }

  void HandleIntroEnd()
  {
    if (PlayerDataManager.Instance.GetPlayerProgress() < 1)
    {
      Debug.Log("Loading " + levelData.name);
      GameManager.Instance.SetLevelData(levelData);
      TransitionManager.Instance.TransitionOut("Game");
    }
    else
    {
      TransitionManager.Instance.TransitionOut("Menu");
    }
  }

  void HandleSeasonEnd()
  {
    TransitionManager.Instance.TransitionOut("Menu");
  }
}
