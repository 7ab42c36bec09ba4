/*
 * Vertical sweep across the field that hits each character of the opposing tag it passes through.
 * Player casts begin at the origin heading up; any other cast begins at height 12 heading down.
 * Both despawn once they are more than 20 units from the origin vertically.
 */
using UnityEngine;

public class Shockwave : SuperAction
{
  public Element variant = Element.SHOCK;
  public float speed = 15.0f;

  Vector3 spawnPos = Vector3.zero;
  Vector3 direction = Vector3.up;

  public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
  {
    base.InitializeAction(data, overrideTargetIndex, targetOverride, false);

    // The variant picks one element stat to set to the floored super value; any other variant
    // sends the unfloored value to raw damage instead.
    switch (variant)
    {
      case Element.SHOCK:
        combatData.shock = Mathf.FloorToInt(combatData.superValue);
        break;
      case Element.BURN:
        combatData.burn = Mathf.FloorToInt(combatData.superValue);
        break;
      case Element.CRYO:
        combatData.cryo = Mathf.FloorToInt(combatData.superValue);
        break;
      case Element.ACID:
        combatData.acid = Mathf.FloorToInt(combatData.superValue);
        break;
      default:
        rawDamage = combatData.superValue;
        break;
    }

    if (CompareTag("Player"))
    {
      spawnPos = Vector3.zero;
      direction = Vector3.up;
    }
    else
    {
      spawnPos = new Vector3(0.0f, 12.0f, 0.0f);
      direction = Vector3.down;
    }

    RippleEffect.Instance.EmitRipple(spawnPos, DimensionSpace.World);
    transform.position = spawnPos;
  }

  /// <summary>
  /// Overrides the base Update without calling it, so only this movement and the bounds test run
  /// each frame.
  /// </summary>
  public override void Update()
  {
    CheckCustomBounds();
    transform.Translate(direction * Time.deltaTime * speed, Space.World);
  }

  void CheckCustomBounds()
  {
    if (transform.position.y > 20.0f || transform.position.y < -20.0f)
    {
      Despawn();
    }
  }

  void OnTriggerEnter2D(Collider2D other)
  {
    if ((other.gameObject.CompareTag("Enemy") && CompareTag("Player")) || (other.gameObject.CompareTag("Player") && CompareTag("Enemy")))
    {
      ApplyHit(other.transform, other.transform.position, hitSound);
    }
  }
}
