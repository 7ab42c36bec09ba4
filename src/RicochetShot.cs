/*
 * Moves a shot along its up axis, reflects it off anything in collisionMask and vaporizes it after
 * enough bounces. Blocks and enemies are hit through ApplyHit, add their bounceDamp to the count
 * and can heal through vampiric. Other colliders add one. A coroutine raises the speed after the
 * shot has been alive for a while.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class RicochetShot : CharacterAction
{
    public float speed = 5f;
    public LayerMask collisionMask;
    private float speedBoost = 1f;
    float time;
    int bounce;



    /// <summary>
    /// Resets on each enable, so a reused object starts with zero bounces and base speed.
    /// </summary>
    void OnEnable()
    {
        bounce = 0;
        StopAllCoroutines();
        StartCoroutine(SpeedBoostRoutine());
    }

    void FixedUpdate()
    {
        // After the first bounce the shot moves before the raycast; on its first leg it moves
        // after it.
        if (bounce > 0)//DO NOT BOOST THE FIRST PROJECTILE
            transform.Translate(Vector3.up * Time.fixedDeltaTime * speed * speedBoost);

        //Bullet Raycast
        Ray2D onRay = new Ray2D(transform.position, transform.up);
        // Looks ahead one unboosted step plus 0.1.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.up, Time.fixedDeltaTime * speed + 0.1f, collisionMask);

        if(bounce == 0)
            transform.Translate(Vector3.up * Time.fixedDeltaTime * speed * speedBoost);

        if (hit.collider != null)
        {
            Vector3 reflectDirection = Vector2.Reflect(onRay.direction, hit.normal);
            // Uses the same rule as aiming: 0 degrees points up.
            float rotationangle = Mathf.Atan2(reflectDirection.y, reflectDirection.x) * Mathf.Rad2Deg - 90f;
            transform.eulerAngles = new Vector3(0, 0, rotationangle);

            if (hit.transform.CompareTag("Block"))
            {
                ApplyHit(hit.transform, hit.point, "event:/Combat/TileHit");
                bounce += hit.transform.GetComponent<TileCharacter>().bounceDamp;
                CalculateVampiric();
            }
            else if (hit.transform.CompareTag("Enemy"))
            {
                ApplyHit(hit.transform, hit.point, hitSound);
                bounce += hit.transform.GetComponent<TileCharacter>().bounceDamp;
                CalculateVampiric();
            }
            else
            {
                AudioManager.Instance.Play("event:/Combat/TileHit");
                bounce++;

            }

            // E.g. with 5 extra bounces the shot vaporizes once the count reaches 55.
            if (bounce >= 50+PlayerController.Instance.extraBounces)
            {
                AudioManager.Instance.Play("event:/Combat/Vaporize", 0.3f);
                PathologicalGames.PoolManager.Pools["Effects"].Spawn("RingPop",transform.position,Quaternion.identity).GetComponent<RingPop>().InitializeColor(characterRef.combatData.colorType);
                Vaporize();

            }
        }
    }

    private void CalculateVampiric()
    {
        if(combatData.vampiric > 0)
        {
            // Heals by the vampiric amount on each block or enemy hit.
            HealthMeterManager.Instance.UpdateHealth(combatData.vampiric);
        }
    }


    /// <summary>
    /// The multiplier stays 1 for the first 5 seconds, climbs to 1.5 at 0.5 per second during
    /// seconds 5 to 10, then climbs to 2, and the coroutine stops there.
    /// </summary>
    private IEnumerator SpeedBoostRoutine()
    {
        time = 0f;
        speedBoost = 1f;

        while (true)
        {
            if (time < 5f)
            {
                time += Time.deltaTime;
            }
            else if (time < 10f)
            {
                speedBoost = speedBoost != 1.5f ? Mathf.MoveTowards(speedBoost, 1.5f, Time.deltaTime / 2f) : speedBoost;
                time += Time.deltaTime;
            }
            else
            {
                speedBoost = Mathf.MoveTowards(speedBoost, 2f, Time.deltaTime / 2f);
                if (speedBoost == 2)
                    StopAllCoroutines();
            }

            yield return null;
        }
    }
}
