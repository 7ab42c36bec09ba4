/*
 * Fans a burst of shots evenly across angle degrees, one per whole point of super value, then
 * despawns after despawnTime.
 */
using UnityEngine;
using PathologicalGames;

public class LetsDance : SuperAction
{
  public Transform aim = null;
  public float angle = 0.0f;
  public float despawnTime = 0.0f;
  public Transform shot = null;

  public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
  {
    base.InitializeAction(data, overrideTargetIndex, targetOverride, false);

    aim.rotation = Quaternion.identity;
    aim.Rotate(Vector3.forward, angle / 2.0f);

    // Example: angle 60 and superValue 3 give 20 degrees per step, so the shots leave at 30, 10
    // and -10 degrees; the step uses the unfloored value while the shot count is floored.
    float deltaAngle = angle / (float)combatData.superValue;

    for (int i = 0; i < Mathf.FloorToInt(combatData.superValue); i++)
    {
      PoolManager.Pools["Attacks"].Spawn(shot, aim.position, aim.rotation).GetComponent<CharacterAction>().InitializeAction(data);
      aim.Rotate(-Vector3.forward, deltaAngle);
    }

    PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPlayerFired, "Red");

    Invoke("Despawn", despawnTime);
  }
}
