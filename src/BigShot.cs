/*
 * Fires a projectile straight at the first target, with no homing. InitializeAction resets the hit
 * flag, shows the ball, resolves the target and aims the transform once. FixedUpdate then moves
 * the projectile forward and raycasts ahead each step. Only a collision with that exact target
 * counts as a hit. A hit applies damage, spawns an explosion and a ripple, hides the ball and
 * despawns one second later. If the target goes inactive first, the shot despawns at once.
 */
using UnityEngine;
using PathologicalGames;

public class BigShot : SuperAction
{

    #region PUBLIC MEMBERS
    public float speed;
    public LayerMask collisionMask;

    public GameObject bigShotBall;

    #endregion

    #region PRIVATE MEMBERS
    /// <summary>
    /// Set once the shot has hit or been cancelled, so FixedUpdate stops moving and raycasting and
    /// never despawns twice.
    /// </summary>
    private bool hasHit;
    #endregion

    #region GENERAL METHODS 
    public override void InitializeAction(CombatCharacter data, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? isSureHit = false, params string[] param)
    {
        // The object is pooled, so the flag and the ball's visibility are reset on every reuse.
        hasHit = false;
        bigShotBall.SetActive(true);

        // isSureHit is passed as false whatever the caller supplied.
        base.InitializeAction(data, overrideTargetIndex, targetOverride, false);
        rawDamage = combatData.superValue;

        OverrideTargetUsingTargeter();

        #region TARGET CHECKING
        // Aims only if the target is still active. Otherwise FixedUpdate despawns on its first
        // step.
        if (combatTarget[0].gameObject.activeSelf)
        {
            //get direction
            Vector3 direction = combatTarget[0].center.position - transform.position;
            direction.Normalize();

            //get rotation of objects
            float rotationAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;

            //assign rotation
            transform.rotation = Quaternion.Euler(0, 0, rotationAngle);
        }
        #endregion
    }
    #endregion

    #region FIXED UPDATE

    void FixedUpdate()
    {
        #region TARGET CHECKING

        if (combatTarget[0].gameObject.activeSelf && !hasHit)
        {

            // Moves before the raycast. Inside FixedUpdate, Time.deltaTime equals the fixed step.
            transform.Translate(Vector3.up * Time.deltaTime * speed);

            // The ray length is one step of travel plus 0.2, so a thin collider can't slip past
            // between two physics steps.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.up, ((Time.fixedDeltaTime * speed) + 0.2f), collisionMask);

            if (hit.collider != null)
            {
                // Each of the three tag pairs also requires the hit transform to be
                // combatTarget[0], so other colliders in the mask are passed through.
                if (hit.transform.CompareTag("Block") && CompareTag("Player") && combatTarget[0].transform == hit.transform
                    || (hit.transform.CompareTag("Enemy") && CompareTag("Player") && combatTarget[0].transform == hit.transform
                    || (hit.transform.CompareTag("Player") && CompareTag("Enemy") && combatTarget[0].transform == hit.transform)))
                {
                    ApplyHit(hit.transform, hit.point, hitSound);
                    PoolManager.Pools["Effects"].Spawn("Explosion", combatTarget[0].center.position, Quaternion.identity);
                    RippleEffect.Instance.EmitRipple(combatTarget[0].center.position, DimensionSpace.World);                    
                    Invoke("DelayedDespawn", 1f);
                    hasHit = true;

                    // Hides the ball straight away while the object stays alive until
                    // DelayedDespawn runs.
                    bigShotBall.SetActive(false);

                }
            }
        }
        else if (!hasHit)
        {
            // hasHit is set first, so this branch and the despawn run only once.
            hasHit = true;
            Despawn();
        }

        #endregion
    }

    /// <summary>
    /// Parameterless wrapper so Invoke can call Despawn by name after a delay.
    /// </summary>
    private void DelayedDespawn()
    {
        Despawn();
    }
    #endregion

}
