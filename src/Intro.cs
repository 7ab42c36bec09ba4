/*
 * Sends players whose progress is below 1 into the level in levelData through the Game scene, and
 * everyone else to the Menu scene.
 */
using UnityEngine;

public class Intro : MonoBehaviour
{
  [SerializeField] LevelData levelData = null;
  
  void LoadLevel()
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
}
