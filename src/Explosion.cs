/*
 * Pooled explosion that plays its animation at a random rotation when spawned and returns to the
 * pool after life seconds. SetupExplosion, called after spawning, scales it, shakes the camera and
 * plays the sound.
 */
using UnityEngine;
using PathologicalGames;

public class Explosion : MonoBehaviour {

    public float life = 1;
    public string soundEffect = string.Empty;

    public Transform baseScaler;
    public Transform smokeScaler;
    public Transform flareScaler;

    public Animator anim;

    void OnEnable()
    {
        // The pending despawn is cancelled in OnDisable, so an early despawn leaves no stale call
        // to hit the object's next use.
        Invoke("Despawn", life);
        transform.Rotate(0, 0, Random.Range(0, 360f));
        anim.Play("Explosion", 0, 0);
    }

    void OnDisable()
    {
        CancelInvoke();
    }

    public void SetupExplosion(ExplosionSize explosionSize)
    {
        float multiplier = 1;

        // SMALL, MEDIUM and LARGE scale by 0.5, 1 and 1.5 with matching shakes; any other value
        // keeps scale 1 and gives no shake.
        switch (explosionSize)
        {
            case ExplosionSize.SMALL:
                CameraShakeManager.Instance.SmallCameraShake();
                multiplier = 0.5f;
                break;
            case ExplosionSize.MEDIUM:
                multiplier = 1;
                CameraShakeManager.Instance.MediumCameraShake();
                break;
            case ExplosionSize.LARGE:
                CameraShakeManager.Instance.BigCameraShake();
                multiplier = 1.5f;
                break;
        }

        baseScaler.localScale = new Vector3(multiplier, multiplier, multiplier);
        smokeScaler.localScale = new Vector3(multiplier, multiplier, multiplier);
        flareScaler.localScale = new Vector3(multiplier, multiplier, multiplier);

        // play sound effect
        if (soundEffect != string.Empty)
        {
            AudioManager.Instance.Play(soundEffect, 0);
        }
    }

    void Despawn()
    {
        PoolManager.Pools["Effects"].Despawn(transform);
    }
}
