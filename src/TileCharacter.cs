/*
 * Shared base for tile-board enemies and blocks. InitializeStats picks the stats row for a level
 * and copies it into combat data. It then sets up a pooled health bar, tile sprites, glows and
 * turn counters, and plays the spawn animation. While enabled it resets hit counts and counts
 * turns at each end of turn. Despawn reports the kill and returns the health bar to its pool.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.U2D;

public class TileCharacter : CombatCharacter {
    [Header("Health Bar Settings")]
    protected EnemyHealthBar enemyHealthBar;
    public string spawnInSound = string.Empty;
    public float healthBarWidth = 1f;
    public float healthBarOffset = -0.45f;
    public int bounceDamp = 1;
    public int healthVariance = 0;
    [SerializeField]
    protected SpriteAtlas tileAtlas;
    [SerializeField]
    protected SpriteRenderer tile;
    [SerializeField]
    SpriteRenderer flashTile;
    [SerializeField]
    protected Transform[] glows;
    [SerializeField]
    protected CharacterStats characterStats;
    public UnityEvent onTurnCount;
    
    public virtual void OnEnable() {
        CombatManager.OnEndTurn += ClearDamageScaling;
        CombatManager.OnEndTurn += CountTurns;
        HookToHorcrux();
    }
    public virtual void OnDisable() {
        CombatManager.OnEndTurn -= ClearDamageScaling;
        CombatManager.OnEndTurn -= CountTurns;
        // Clears the beneficiary only if this character is still the one set, so another hooked
        // character's claim is kept.
        if (hookToHorcrux && HorcruxManager.Instance.beneficiary == center) {
            HorcruxManager.Instance.SetBeneficiary(null);
        }
        DisableGlows();
    }
    public override void InitializeStats(Character _warPodData = null, int level = 0) {
        int maxIndex = level;
        // The row index is level - 1, capped at the list size and never below 0. With 5 rows,
        // level 0 gives row 0, level 3 gives row 2 and level 9 gives row 4.
        if (level - 1 >= characterStats.statList.Count) {
            maxIndex = characterStats.statList.Count;
        }
        characterData = characterStats.statList[Mathf.Clamp(maxIndex - 1, 0, int.MaxValue)];
        characterData.level = maxIndex;

        // An existing combatData object is refilled from the row instead of being cloned again.
        if (combatData == null) {
            combatData = characterData.CloneCharacter();
        } else {
            combatData.CopyValues(characterData);
        }

        SetupHealthBar();
        SetupTiles();
        SetupGlows();
        ResetTurns();
        RemoveAllStatusEffects();
        ClearDamageScaling();
        if (spawnInSound != string.Empty) {
            AudioManager.Instance.Play(spawnInSound);
        }
        anim.Play("SpawnIn");
    }

    public void SpawnedIn() {
        // The health bar stays hidden from setup until this is called.
        enemyHealthBar.ToggleVisibility(true);
    }

    private void SetupHealthBar() {
        Transform ehb = PathologicalGames.PoolManager.Pools["Effects"].Spawn("EnemyHealthBar");
        enemyHealthBar = ehb.GetComponent<EnemyHealthBar>();
        enemyHealthBar.SetupEnemyHealthBar(center, healthBarOffset, healthBarWidth, characterData.hp);
    }

    public override void UpdateHealthRenderer(int damageDelta) {
        if (enemyHealthBar != null)
            enemyHealthBar.UpdateHealthBar(combatData.hp, characterData.hp);
    }

    protected virtual void SetupTiles() {
        if (tileAtlas && tile) {
            // The sprite name is the colorType name followed by StretchTile, and the flash tile
            // copies the same sprite.
            tile.sprite = tileAtlas.GetSprite(characterData.colorType.ToString() + "StretchTile");
            flashTile.sprite = tile.sprite;
        }
    }

    private void SetupGlows() {
        if (glows.Length > 0 && CombatManager.Instance) {
            foreach (Transform glow in glows) {
                CombatManager.Instance.ParentGlows(glow);
                glow.gameObject.SetActive(true);
            }
        }
    }

    private void DisableGlows() {
        if (glows.Length > 0) {
            foreach (Transform glow in glows) {
                glow.gameObject.SetActive(false);
            }
        }
    }

    private void ResetTurns() {
        turnCount = 1;
        if (onTurnCount != null) {
            onTurnCount.Invoke();
        }
    }

    private void CountTurns() {
        if (CombatManager.Instance.GetCurrentEnemyTurn() == 0 || CombatManager.Instance.GetCurrentEnemyTurn() == 1) {
            turnCount++;
            if (onTurnCount != null) {
                onTurnCount.Invoke();
            }
        }
    }

    private void ClearDamageScaling() {
        // hitsReceived is cleared at each end of turn and on initialize.
        hitsReceived = 0;
    }

    public override void Despawn() {
        // Only the ENEMY and BLOCK types are reported, and other block types despawn without a
        // report.
        if (blockType == BlockType.ENEMY) {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnEnemyDestroyed);
        } else if (blockType == BlockType.BLOCK) {
            PlayerActionTracker.Instance.ReportAction(PlayerAction.OnBlockDestroyed);
        }
        if (enemyHealthBar) {
            // The bar is returned to its pool and the reference is dropped, so a later
            // UpdateHealthRenderer skips it.
            PathologicalGames.PoolManager.Pools["Effects"].Despawn(enemyHealthBar.transform);
            enemyHealthBar = null;
        }
        base.Despawn();
    }

    protected virtual void OnMouseUpAsButton() {
        // Clicks are ignored while time is paused or the shop is open.
        if (Time.timeScale != 0f && !Dominance.DominanceShop.Instance.isActive) {
            Targeter.Instance.SetTarget(this);
        }
    }

    private void HookToHorcrux() {
        if (hookToHorcrux) {
            HorcruxManager.Instance.SetBeneficiary(center);
        }
    }
}
