/*
 * On each enable, shows one of four prism variants at random with its matching collider, and hides
 * the rest.
 */
using UnityEngine;

public class PrismBlock : SpecialBlock {
    public GameObject[] prismType;
    public PolygonCollider2D[] prismColliderType;

    public override void OnEnable() {
        base.OnEnable();
        RandomizePrism();
    }

    private void RandomizePrism() {
        // The integer Range excludes 4, so rando is 0 to 3.
        int rando = UnityEngine.Random.Range(0, 4);
        for (int i = 0; i < 4; i++) {
            if (i == rando) {
                prismType[i].SetActive(true);
                prismColliderType[i].enabled = true;
            } else {
                prismType[i].SetActive(false);
                prismColliderType[i].enabled = false;
            }
        }
    }
}
