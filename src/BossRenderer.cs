/*
 * Singleton that, once a boss is set, keeps the vortex effect centered on the boss's on-screen
 * position every frame.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class BossRenderer : MonoBehaviour {
    private static BossRenderer _instance;
    public static BossRenderer Instance {
        get {
            return _instance;
        }
    }

    private Transform boss;

    public Camera cam;
    public Vortex vortex;
    public Animator anim;
    
    void Awake() {
        if (_instance == null) {
            _instance = this;
        } else if (_instance != this) {
            Destroy(gameObject);
        }
    }

    public void SetBoss(Transform _boss) {
        boss = _boss;
        anim.Play("BossSpawning");
    }

    void Update() {
        if (boss) {
            // Viewport coordinates run 0 to 1 across the camera view, and assigning to a Vector2
            // drops the depth.
            Vector2 vortexPos = cam.WorldToViewportPoint(boss.position);
            vortex.center = vortexPos;
        }
    }
}
