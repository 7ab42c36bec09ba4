/*
 * Special block that adds nothing beyond SpecialBlock's behavior when enabled.
 */
using UnityEngine;

public class GooeyBlock : SpecialBlock {
    public override void OnEnable() {
        base.OnEnable();
    }
}
