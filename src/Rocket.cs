/*
 * Homing missile: initialization sets its payload, a random target and a random heading, then each
 * frame it turns toward the target, moves forward and raycasts ahead for a hit. Its turn rate
 * climbs while it flies. It despawns as soon as its target list is empty or its target is null or
 * inactive.
 */
using UnityEngine;

public class Rocket : CharacterAction
{
  public float speed = 5.0f;
  public float rotSpeed = 5.0f;
  public LayerMask collisionMask;

  Vector3 direction;
  float initRotSpeed;
  float angle;

  public Element variant;

  void OnEnable()
  {
    // Zero counts as not yet cached, so the first nonzero rotSpeed seen here is kept and restored
    // on each enable, undoing the growth that Update adds.
    if (initRotSpeed == 0.0f)
    {
      initRotSpeed = rotSpeed;
    }
    rotSpeed = initRotSpeed;
  }

  public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
  {
    base.InitializeAction(data, overrideTargetIndex, targetOverride, false);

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



    bonusMultiplier = 1.0f;

    // Random.Range excludes the upper bound; OverrideTargetUsingTargeter runs afterwards and may
    // change the index.
    targetIndex = UnityEngine.Random.Range(0, combatTarget.Count);

    ChangeOrientation();
    OverrideTargetUsingTargeter();
  }

  void ChangeOrientation()
  {
    transform.rotation = Quaternion.Euler(0.0f, 0.0f, UnityEngine.Random.Range(0.0f, 360.0f));
  }

  public override void Update()
  {
    base.Update();

    // The turn rate grows by 6 per second, so from 5 it reaches 11 after one second of flight.
    rotSpeed += Time.deltaTime * 6.0f;

    if (combatTarget.Count > 0)
    {
      if (combatTarget[targetIndex] != null)
      {
        if (combatTarget[targetIndex].gameObject.activeSelf)
        {
          direction = (combatTarget[targetIndex].center.position - transform.position);
          direction.Normalize();

          // Subtracting 90 degrees lines up the object's up axis, the one it moves along, with the
          // target: a target straight to the right gives -90.
          angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90.0f;

          // The lerp factor is deltaTime × rotSpeed: at 60 frames per second and rotSpeed 5 it
          // covers about 8 percent of the remaining turn per frame.
          transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0.0f, 0.0f, angle), Time.deltaTime * rotSpeed);

          transform.Translate(Vector3.up * Time.deltaTime * speed);

          // The ray covers one fixed step plus 0.2 units: with fixedDeltaTime 0.02 and speed 5,
          // that is 0.3 units.
          RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.up, Time.fixedDeltaTime * speed + 0.2f, collisionMask);
          if (hit.collider != null)
          {
            // Only the current target counts; other colliders in the mask are ignored by this
            // check.
            if (hit.transform == combatTarget[targetIndex].transform)
            {
              bool isValidTarget = (hit.transform.CompareTag("Block") && CompareTag("Player")) | (hit.transform.CompareTag("Enemy") && CompareTag("Player")) | (hit.transform.CompareTag("Player") && CompareTag("Enemy"));

              if (isValidTarget)
              {
                ApplyHit(hit.transform, hit.point, hitSound);
              }
            }
          }
        }
        else
        {
          Despawn();
        }
      }
      else
      {
        Despawn();
      }
    }
    else
    {
      Despawn();
    }
  }
}
