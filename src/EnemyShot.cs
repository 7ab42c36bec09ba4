/*
 * Enemy homing shot that steers toward its first combat target, speeding up and turning harder as
 * it flies. FixedUpdate raycasts ahead to apply a hit, or despawns once the target is inactive.
 * OnEnable resets the speeds that Update keeps raising, so each reuse starts from the inspector
 * values.
 */
using UnityEngine;
using PathologicalGames;

/// <summary>
/// 
/// ENEMY FOCUSED SCRIPT
/// 
/// </summary>

public class EnemyShot : CharacterAction
{
    public float speed = 5;
    public float rotSpeed = 5;

    public LayerMask collisionMask;
    public LayerMask panicCollisionMask;

    private LayerMask currentCollisionMask;

    private Vector3 direction;
    private float angle;
    private float initSpeed;
    private float initRotSpeed;

    private float activeTime;

    void OnEnable()
    {
        // The first enable captures the inspector values; later enables restore them after Update
        // has raised them.
        if (initRotSpeed == 0)
            initRotSpeed = rotSpeed;

        if (initSpeed == 0)
            initSpeed = speed;

        rotSpeed = initRotSpeed;
        speed = initSpeed;

        activeTime = 0;
    }

    public override void Update()
    {
        base.Update();

        // Turn rate rises by 1/s for the first second, then by 12/s; speed rises by 1/s for 0.4 s,
        // then by 20/s. For example, after 1 s speed is the initial value plus 0.4 + 0.6 × 20 =
        // 12.4.
        if (activeTime < 1)
            rotSpeed += Time.deltaTime;
        else
            rotSpeed += Time.deltaTime * 12f;

        if (activeTime < 0.4f)
            speed += Time.deltaTime;
        else
            speed += Time.deltaTime * 20f;

        activeTime += Time.deltaTime;

    }

    public void FixedUpdate()
    {
        // checks if target is still active
        if (combatTarget[0].gameObject.activeSelf)
        {
            // Find rotation to target and rotate towards it
            direction = combatTarget[0].center.position - transform.position;
            direction.Normalize();

            // Atan2 measures from the x axis, while the shot moves along transform.up, so 90
            // degrees are taken off.
            angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0.0f, 0.0f, angle), Time.deltaTime * rotSpeed);

            transform.Translate(Vector3.up * Time.deltaTime * speed);  // move

            // No hit is tested during the first 0.2 s of flight.
            if (activeTime > 0.2f)
            {

                if (!characterRef.HasStatusEffect(StatusEffect.PANIC))
                    currentCollisionMask = collisionMask;
                else
                {
                    currentCollisionMask = panicCollisionMask;
                    // Under PANIC the shot switches mask and turns a second time at double rate in
                    // the same step.
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0.0f, 0.0f, angle), Time.deltaTime * rotSpeed * 2f);
                }

                // The ray covers one fixed step of travel plus 0.1, so the shot cannot pass a
                // collider between steps.
                RaycastHit2D result = Physics2D.Raycast(transform.position, transform.up, Time.fixedDeltaTime * speed + 0.1f, currentCollisionMask);
                if (result.collider != null && (result.transform.CompareTag("Player") || result.transform.CompareTag("Enemy")))
                {
                    ApplyHit(result.transform, result.point, hitSound);
                    return;
                }
            }
        }
        else {
            // The shot despawns once its target's object is inactive.
            Despawn();
        }
    }

}
