/*
 * Homing splash orb. It starts at a random rotation, waits delayDuration, then turns toward its
 * target and flies forward while raycasting ahead. If any spawned enemy is a PlasmaEater, the
 * first one found becomes the target and the orb turns black. The orb despawns when its target
 * list is empty, or the target is null or inactive.
 */
using UnityEngine;
using Google2u;

public class SplashOrb : CharacterAction
{
    #region PUBLIC MEMBERS

    public float speed = 5;
    public float rotSpeed = 5;
    public float delayDuration = 1;
    public LayerMask collisionMask;

    #endregion
    #region PRIVATE MEMBERS

    private Vector3 direction;
    private float angle;
    private float delayTime;
    /// <summary>
    /// Makes the homing sound play once per launch.
    /// </summary>
    private bool launched;

    private Transform spawnedTrail;

    #endregion

    #region GENERAL METHODS

    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        base.InitializeAction(data, overrideTargetIndex, targetOverride, false);
        // The multiplier is reset because the pooled instance may have been changed earlier.
        bonusMultiplier = 1f;
        // Random.Range with ints excludes the upper bound, so three targets give an index from 0
        // to 2.
        targetIndex = Random.Range(0, combatTarget.Count);

        for (int i = 0; i < SpawnManager.Instance.enemyList.Count; i++)
        {
            if (SpawnManager.Instance.enemyList[i].combatData.race == RaceDB.rowIds.PlasmaEater)
            {
                // Replaces the list with the spawn manager's enemy list, so targetIndex i points
                // at the PlasmaEater found.
                combatTarget = SpawnManager.Instance.enemyList;

                targetIndex = i;
                SetColor(ColorType.Black);

                PlayerActionTracker.Instance.ReportAction(PlayerAction.OnPlasmaEaterAttract);

                break;
            }
        }

        ChangeOrientation();

        // The delay counts down in FixedUpdate, and homing starts only once it reaches zero.
        delayTime = delayDuration;
        launched = false;
    }

    private void ChangeOrientation()
    {
        transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));
    }

   #endregion
   
    #region FIXEDUPDATE

    void FixedUpdate()
    {
        if (delayTime > 0)
        {
            delayTime -= Time.deltaTime;
            return;
        }

        if (combatTarget.Count > 0)
        {
            if (combatTarget[targetIndex] != null)
            {
                if (combatTarget[targetIndex].gameObject.activeSelf)
                {
                    if (!launched)
                    {
                        launched = true;
                        AudioManager.Instance.Play("event:/Combat/SplashHoming");
                    }
                    direction = combatTarget[targetIndex].center.position - transform.position;
                    direction.Normalize();

                    // The 90 degree offset is needed because the orb moves along its local up
                    // axis.
                    angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;

                    // Lerp turns only part of the way each step, so the orb curves toward the
                    // target instead of snapping. A higher rotSpeed turns faster.
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, angle), Time.deltaTime * rotSpeed);

                    transform.Translate(Vector3.up * Time.deltaTime * speed);

                    // The ray length is one physics step of travel plus 0.1, so the orb can't pass
                    // through its target between steps.
                    RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.up, (Time.fixedDeltaTime * speed) + 0.1f, collisionMask);

                    // A player orb only counts a hit on its own target. An enemy orb counts any
                    // Player-tagged collider.
                    if (hit.collider != null && ((hit.transform.CompareTag("Enemy") && CompareTag("Player") && hit.transform == combatTarget[targetIndex].transform)
                         || (hit.transform.CompareTag("Player") && CompareTag("Enemy"))))
                    {
                        ApplyHit(hit.transform, hit.point, hitSound);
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

    #endregion
}
