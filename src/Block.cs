/*
 * Handles the three ways a block dies: Destroy spawns pooled splash orbs for the last active war
 * pod, DestroyByEnemy spawns one orb for the given enemy, and HostileExplosion costs the player
 * health. All three end in the base Destroy.
 */
using UnityEngine;

public class Block : TileCharacter {
    public void Charge() {
        anim.Play("Charge");
    }
    private void SpawnSplashOrb() {
        // Under NoPlasma no orb spawns, so the second orb in Destroy is skipped too.
        if (CombatManager.Instance.levelRule == LevelRule.NoPlasma)
            return;
        
        Transform orb = PathologicalGames.PoolManager.Pools["Attacks"].Spawn("SplashOrb", center.position, Quaternion.identity);
        orb.GetComponent<CharacterAction>().InitializeAction(CombatManager.Instance.GetLastActiveWarPod());
    }
    private void SpawnEnemySplashOrb(CombatCharacter c) {
        Transform orb = PathologicalGames.PoolManager.Pools["Attacks"].Spawn("SplashOrb", center.position, Quaternion.identity);
        orb.GetComponent<CharacterAction>().InitializeAction(c);
    }
    public void HostileExplosion() {
        // Integer division applies here, so a total health of 100 gives a change of -33.
        HealthMeterManager.Instance.UpdateHealth(-(HealthMeterManager.Instance.GetTotalHealth() / 3));
        RippleEffect.Instance.EmitRipple(center.position, DimensionSpace.World);
        base.Destroy();
    }
    public override void Destroy() {
        SpawnSplashOrb();
        if (AbilityManager.Instance.SbammuzStarCheck()) {
            SpawnSplashOrb();
        }
        AbilityManager.Instance.CrishiniriteCheck();
        base.Destroy();
    }
    public void DestroyByEnemy(CombatCharacter c) {
        SpawnEnemySplashOrb(c);
        base.Destroy();
    }
}
