/*
 * Pooled hit effect that plays its animation on spawn and despawns itself after lifeDuration
 * seconds.
 */
using UnityEngine;
using PathologicalGames;

public class HitEffect : MonoBehaviour {

    public float lifeDuration = 1;
    public Animator animator;

    private float lifeTime;

	void OnEnable()
	{
        animator.Play("HitEffect");
		lifeTime = lifeDuration;
	}

	void Update()
	{
		if(lifeTime > 0) {
			lifeTime -= Time.deltaTime;
		}
		else {
			Despawn();
		}
	}

	public void Despawn()
	{
        // The Hidden state is played before despawning, so a pooled copy is hidden until it is
        // enabled again.
        animator.Play("Hidden");
        PoolManager.Pools["Effects"].Despawn(transform);
	}
}
