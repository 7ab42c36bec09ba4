/*
 * Turns incoming hits into HP, energy or shield changes for a grid combatant, fires its attacks
 * and supers, and counts down its timed status effects. TakeHit is the central path: it scales the
 * raw value by colour match, defence modifiers and elemental bonuses, fixes the sign by intent,
 * then routes the result to hp, AddEnergy or AddShield, shows floating text and destroys the
 * character at zero HP. Attack resets actionCount; DeductActionCount lowers it, and when it
 * reaches zero ProcessStatusEffects ticks every effect counter before CombatManager ends the turn.
 * characterData supplies base stats such as defence, colour, max HP and the super skill, while
 * combatData holds the values that change during battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using UnityEngine.UI;

/// <summary>
/// Adds combat stats and status effects to CombatObject's grid footprint and blockType; the empty
/// virtual methods here are hooks that do nothing unless a subclass overrides them.
/// </summary>
public class CombatCharacter : CombatObject
{
    [Header("Combat Character")]
    public Animator anim;
    /// <summary>
    /// Base stats read for colour matching, defence, max HP, level and the super skill; nothing in
    /// this class writes to them.
    /// </summary>
    protected Character characterData;
    /// <summary>
    /// Values that change during combat, such as hp, energy and shieldPower, along with the
    /// resists, shot count and super value that the getters read.
    /// </summary>
    public Character combatData;
    public Transform root;
    public Transform center;
    public Transform attachmentRoot;
    public CharacterFlasher flasher;
    public CharacterDimmer dimmer;

    [Header("Effects")]
    public Transform attack;
    /// <summary>
    /// Each shot in AttackRoutine picks one of these at random; FireThrusters only ever uses the
    /// first entry.
    /// </summary>
    public List<Transform> attackSpawnPoints;
    /// <summary>
    /// Null until AddShield spawns one from the Effects pool; RemoveShieldEffect despawns it and
    /// sets it back to null.
    /// </summary>
    public Shield shield;
    public ExplosionSize deathExplosionSize;

    protected bool hasInitialized;
    /// <summary>
    /// Spawned on the first successful status effect for any object not tagged Block, and despawned
    /// once the effect list becomes empty.
    /// </summary>
    StatusEffectRenderer statusEffectRenderer;

    public int turnCount = 1;
    protected int actionCount;
    /// <summary>
    /// Each counter holds the turns left for one effect or group of effects; an Init method sets it
    /// and the matching Process method lowers it once per end of turn.
    /// </summary>
    protected int stasisCounter;
    protected int decayCounter;
    protected int overloadCounter;
    protected int panicCounter;
    protected int defenseModCounter;
    protected int attackModCounter;
    protected int burnModCounter;
    protected int cryoModCounter;
    protected int shockModCounter;
    protected int acidModCounter;
    /// <summary>
    /// Counts scalable hits taken by objects that are not war pods; after ten such hits, TakeHit
    /// divides further damage down.
    /// </summary>
    protected int hitsReceived;

    /// <summary>
    /// Contains no duplicates, because SetStatusEffect skips any effect that is already present.
    /// </summary>
    protected List<StatusEffect> activeStatusEffects = new List<StatusEffect>();

    /// <summary>
    /// When true, this enemy takes exactly 1 damage per hit while HorcruxManager reports horcruxes,
    /// and Despawn unhooks them.
    /// </summary>
    public bool hookToHorcrux = false;


    public virtual void InitializeStats(Character _warPodData = null, int level = 0)
    {

    }

    public virtual void SetHandicap()
    {
      
    }

    /// <summary>
    /// Worked example for a non-Player target with the same colour as the hit, hitValue 20: ×1.3
    /// rounded up gives 26, DEFENSE_UP halves it down to 13, defence 5 leaves 8, and a burnBonus of
    /// 10 against 20% burn resist adds 8, giving 16. The intent switch then makes it -16, and the
    /// shield, dominance and hit-count steps may shrink it before it is added to hp.
    /// </summary>
    public virtual void TakeHit(HitData hitData)
    {
        // The sign of hitValue does not matter, because the intent switch further down takes the
        // absolute value and reapplies the sign.
        int netHitValue = hitData.hitValue;

        // determine if attack is allowed to be affected by defence stat (non-attack action types are unaffected)
        bool isAttackAffectedByDefense = false;
        // Only DAMAGE, SUPERDAMAGE and SPLASHDAMAGE go through the colour, defence and elemental
        // steps; BOOM and DECAY keep their raw magnitude.
        if (hitData.actionIntent == ActionIntent.DAMAGE || hitData.actionIntent == ActionIntent.SUPERDAMAGE || hitData.actionIntent == ActionIntent.SPLASHDAMAGE)
        {
            isAttackAffectedByDefense = true;
        }

        // additional checks
        DamageRenderType renderType = DamageRenderType.NORMAL;

        if (isAttackAffectedByDefense)
        {
            // effective hit bonus
            if (characterData.colorType == hitData.colorType && !CompareTag("Player"))
            {
                // Colour-match bonus, rounded up: 10 becomes 13. Objects tagged Player never
                // receive it.
                netHitValue = Mathf.CeilToInt(netHitValue * 1.3f);
                renderType = DamageRenderType.EFFECTIVE;
            }
        }

        if (isAttackAffectedByDefense)
        {
            // defense modifier check
            if (HasStatusEffect(StatusEffect.DEFENSE_DOWN))
            {
                // If both DEFENSE_DOWN and DEFENSE_UP are active, only DEFENSE_DOWN applies,
                // because of the else-if.
                netHitValue = Mathf.FloorToInt(netHitValue * 1.5f);
            }
            else if (HasStatusEffect(StatusEffect.DEFENSE_UP))
            {
                netHitValue = Mathf.FloorToInt(netHitValue / 2f);
            }

            netHitValue -= characterData.defense;
            // Keeps a defended hit at 1 or more before the elemental bonuses are added, however
            // high the defence is.
            if (netHitValue <= 0) netHitValue = 1;            
        }
                
        // resistance check
        int burnResist = 0;
        int cryoResist = 0;
        int shockResist = 0;
        int acidResist = 0;

        if (isAttackAffectedByDefense)
        {
            if (hitData.burnBonus > 0)
            {
                // The bonus is scaled by the resist left over: a bonus of 10 against 30% resist
                // gives floor(10 × 0.7) = 7. At 100% resist the bonus is 0, and above 100% it
                // turns negative and reduces netHitValue.
                burnResist = Mathf.FloorToInt(hitData.burnBonus * (1 - (GetNetBurnResist() / 100f)));
            }
            if (hitData.cryoBonus > 0)
            {
                cryoResist = Mathf.FloorToInt(hitData.cryoBonus * (1 - (GetNetCryoResist() / 100f)));
            }
            if (hitData.shockBonus > 0)
            {
                shockResist = Mathf.FloorToInt(hitData.shockBonus * (1 - (GetNetShockResist() / 100f)));
            }
            if (hitData.acidBonus > 0)
            {
                acidResist = Mathf.FloorToInt(hitData.acidBonus * (1 - (GetNetAcidResist() / 100f)));
            }

            netHitValue = netHitValue + burnResist + cryoResist + shockResist + acidResist;
        }
        // apply status effect
        if (hitData.applyStates != null && hitData.applyStates.Count > 0)
        {
            for (int i = 0; i < hitData.applyStates.Count; i++)
            {
                // Status effects change here, after defence and resists have already been worked
                // out for this hit, but before the shield check and the hack check below, so a
                // shield or hack applied by this same hit counts for those two steps.
                SetStatusEffect(hitData.applyStates[i], hitData.isSureHit);
            }
        }

        if (hitData.nullifyStates != null && hitData.nullifyStates.Count > 0)
        {
            for (int i = 0; i < hitData.nullifyStates.Count; i++)
            {
                RemoveStatusEffect(hitData.nullifyStates[i]);
            }
        }

        // Sign convention from here on: heal, shield and energy boost are positive; energy drain
        // and every damage intent are negative.
        if (hitData.actionIntent == ActionIntent.HEAL)
        {
            netHitValue = Mathf.Abs(netHitValue); 
        }
        else if (hitData.actionIntent == ActionIntent.SHIELD)
        {
            netHitValue = Mathf.Abs(netHitValue); 
        }
        else if (hitData.actionIntent == ActionIntent.ENERGYBOOST)
        {
            netHitValue = Mathf.Abs(netHitValue);            
        }
        else if (hitData.actionIntent == ActionIntent.ENERGYDRAIN)
        {
            netHitValue = Mathf.Abs(netHitValue) * -1;
        }
        else // regular damage actions (DAMAGE, BOOM, SUPERDAMAGE, SPLASHDAMAGE, DECAY)
        {
            netHitValue = Mathf.Abs(netHitValue) * -1;
        }

        // while horcruxes are around, take minimal damage
        if (blockType == BlockType.ENEMY && HorcruxManager.Instance.HasHorcruxes && hookToHorcrux)
        {
            // Sets the value to -1 whatever the intent; the shield and hack steps further down can
            // still change it.
            netHitValue = -1;
        }

        // update object data
        if (hitData.actionIntent == ActionIntent.HEAL || hitData.actionIntent == ActionIntent.DAMAGE || hitData.actionIntent == ActionIntent.SPLASHDAMAGE || hitData.actionIntent == ActionIntent.BOOM || hitData.actionIntent == ActionIntent.SUPERDAMAGE || hitData.actionIntent == ActionIntent.DECAY)
        {
            if (blockType != BlockType.WARPOD)
            {
                // limit max damage when attacking obstacles
                if (hitData.scalableDamage)
                {
                    hitsReceived++;
                }

                if (hitsReceived > 10 && hitData.scalableDamage)
                {
                    // Example: netHitValue -40 on the 12th scalable hit divides by 2 to give -20;
                    // on the 20th it divides by 10 to give -4. The next line keeps at least 1
                    // damage.
                    netHitValue = Mathf.FloorToInt(netHitValue * (1f / (hitsReceived - 10)));
                    if (netHitValue > -1) netHitValue = -1;
                }

                // check damage against shield
                if (HasStatusEffect(StatusEffect.SHIELD))
                {
                    // The shield absorbs damage first and passes on only the overflow; see
                    // CalculateShieldBlock.
                    netHitValue = CalculateShieldBlock(netHitValue);
                }

                if (hitData.actionIntent == ActionIntent.DAMAGE)
                {
                    // Only plain DAMAGE hits are capped, and LimitDominanceDamage decides whether
                    // the cap applies.
                    if (LimitDominanceDamage(netHitValue, out int clampedDamage))
                    {
                        netHitValue = clampedDamage;
                        renderType = DamageRenderType.MAXED;
                    }
                }

                if (CompareTag("Block") && HasStatusEffect(StatusEffect.HACK))
                {
                    // A hacked Block loses exactly its remaining hp on any HP-changing hit, so it
                    // reaches 0 and is destroyed below.
                    netHitValue = -combatData.hp;
                }

                // update hp
                combatData.hp += netHitValue;

                if (hitData.reportTotalDamage)
                {
                    // The signed value is reported, so damage is added as a negative number.
                    TotalDamageManager.Instance.AddTotalDamage(netHitValue);
                }
            }

            // Receives the signed change: negative for damage, positive for heals.
            UpdateHealthRenderer(netHitValue); // health renderer is also used by shields and obstacles
        }
        else if (hitData.actionIntent == ActionIntent.ENERGYBOOST || hitData.actionIntent == ActionIntent.ENERGYDRAIN)
        {
            // Drain is negative at this point, so AddEnergy lowers energy.
            AddEnergy(netHitValue);
        }
        else if (hitData.actionIntent == ActionIntent.SHIELD)
        {
            AddShield(netHitValue);
        }
        
        // flash
        flasher.Flash();

        // effective hit effect
        if (isAttackAffectedByDefense)
        {
            // Elemental burst effects only appear when the scaled bonus is positive; war pods get
            // them at double scale.
            if (burnResist > 0)
            {
                Transform burnEffect = PoolManager.Pools["Effects"].Spawn("BurnBonus", center.position, Quaternion.identity);
                if (blockType == BlockType.WARPOD)
                {
                    burnEffect.localScale = Vector3.one * 2;
                }
                else
                {
                    burnEffect.localScale = Vector3.one;
                }
            }
            if (cryoResist > 0)
            {
                Transform cryoEffect = PoolManager.Pools["Effects"].Spawn("CryoBonus", center.position, Quaternion.identity);
                if (blockType == BlockType.WARPOD)
                {
                    cryoEffect.localScale = Vector3.one * 2;
                }
                else
                {
                    cryoEffect.localScale = Vector3.one;
                }
            }
            if (shockResist > 0)
            {
                Transform shockEffect = PoolManager.Pools["Effects"].Spawn("ShockBonus", center.position, Quaternion.identity);
                if (blockType == BlockType.WARPOD)
                {
                    shockEffect.localScale = Vector3.one * 2;
                }
                else
                {
                    shockEffect.localScale = Vector3.one;
                }
            }
            if (acidResist > 0)
            {
                Transform acidEffect = PoolManager.Pools["Effects"].Spawn("AcidBonus", center.position, Quaternion.identity);
                if (blockType == BlockType.WARPOD)
                {
                    acidEffect.localScale = Vector3.one * 2;
                }
                else
                {
                    acidEffect.localScale = Vector3.one;
                }
            }            
        }

        // floating text
        ShowDamage(netHitValue, hitData.actionIntent, renderType);

        // kill \(o_o)/
        if (combatData.hp <= 0)
        {
            // Checked after every hit, including energy and shield hits that leave hp unchanged.
            Destroy();
        }
    }

    /// <summary>
    /// Caps damage only in DominationEndless and only for objects not tagged Player. With
    /// dominanceMaxDamage 50, an input of -80 returns -50 and true, while -30 returns unchanged
    /// with false.
    /// </summary>
    private bool LimitDominanceDamage(int _netOutput, out int _result)
    {
        if (SpawnManager.Instance.levelData.gamePlayType == GamePlayType.DominationEndless && !CompareTag("Player") && _netOutput <= -GameSettings.dominanceMaxDamage)
        {
            _result = -GameSettings.dominanceMaxDamage;
            return true;
        }
        else
        {
            _result = _netOutput;
            return false;
        }
    }

    /// <summary>
    /// Each check overrides the one before it, so an object tagged Player shows WARNING unless the
    /// intent is HEAL, BOOM, ENERGYBOOST or ENERGYDRAIN. NONE and SHIELD intents show no text at
    /// all.
    /// </summary>
    private void ShowDamage(int _damage, ActionIntent _actionIntent, DamageRenderType renderType)
    {
        if (_actionIntent == ActionIntent.NONE || _actionIntent == ActionIntent.SHIELD)
        {
            return;
        }

        if (CompareTag("Player"))
        {
            renderType = DamageRenderType.WARNING;
        }

        if (_actionIntent == ActionIntent.HEAL)
        {
            renderType = DamageRenderType.HEAL;
        }

        if (_actionIntent == ActionIntent.BOOM)
        {
            renderType = DamageRenderType.CRITICAL;
        }

        if (_actionIntent == ActionIntent.ENERGYBOOST)
        {
            renderType = DamageRenderType.ENERGYBOOST;
        }

        if (_actionIntent == ActionIntent.ENERGYDRAIN)
        {
            renderType = DamageRenderType.ENERGYDRAIN;
        }

        Vector3 spawnPoint = center.position;
        // Moves each number up to 0.2 units from the centre on both x and y.
        spawnPoint.x += Random.Range(-0.2f, 0.2f);
        spawnPoint.y += Random.Range(-0.2f, 0.2f);

        Transform damageRenderer = DamageTextPool.Instance.SpawnDamageText(spawnPoint, Quaternion.identity);
        damageRenderer.GetComponent<DamageRenderer>().SetupDamageRenderer(_damage, renderType);
    }

    public virtual void SequenceAction()
    {
        
    }

    /// <summary>
    /// actionCount has to be zeroed before the coroutine starts, since the turn ends once
    /// DeductActionCount brings it back to zero or below.
    /// </summary>
    public virtual void Attack()
    {
        ResetActionCount();
        StartCoroutine("AttackRoutine");
    }

    /// <summary>
    /// With an attack prefab, spawns combatData.shots pooled shots 0.1 s apart, each bound to this
    /// character through InitializeAction; this branch never calls DeductActionCount itself.
    /// Without a prefab, it waits 0.1 s and deducts once, taking actionCount from 0 to -1 so the
    /// turn ends.
    /// </summary>
    public virtual IEnumerator AttackRoutine()
    {
        if (attack)
        {
            for (int shot = 0; shot < combatData.shots; shot++)
            {
                // The integer overload of Random.Range excludes its upper bound, so the index is
                // always a valid spawn point when the list is not empty.
                int randomNum = Random.Range(0, attackSpawnPoints.Count);
                PoolManager.Pools["Attacks"].Spawn(attack, attackSpawnPoints[randomNum].position, attackSpawnPoints[randomNum].rotation).GetComponent<CharacterAction>().InitializeAction(this);
                yield return new WaitForSeconds(0.1f);
            }
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            DeductActionCount();
        }

        StopCoroutine("AttackRoutine");
    }

    /// <summary>
    /// Energy is zeroed at once, and the attack spawns one second later. Invoke looks the method up
    /// by its string name, so renaming SpawnSuperAttack would silently break the super.
    /// </summary>
    public virtual void SuperAttack()
    {
        UseEnergy();
        AudioManager.Instance.Play("event:/Combat/UseSuper", 4f);
        SuperAnnouncementManager.Instance.ShowSkillAnnouncement(characterData.super);
        Invoke("SpawnSuperAttack", 1f);
    }

    public void SpawnSuperAttack()
    {
        // The pool item is found by the super's enum name, so each pooled attack must be named
        // exactly after its enum member.
        PoolManager.Pools["Attacks"].Spawn(characterData.super.ToString(), center.position, root.rotation).GetComponent<CharacterAction>().InitializeAction(this);
    }

    private void ResetActionCount()
    {
        actionCount = 0;
    }

    public void AddActionCount()
    {
        actionCount++;
    }

    /// <summary>
    /// The check uses ≤ 0, so a deduction that takes the count below zero still processes status
    /// effects and ends the turn.
    /// </summary>
    public void DeductActionCount()
    {
        actionCount--;

        if (actionCount <= 0)
        {
            ProcessStatusEffects();
            CombatManager.Instance.EndTurn();
        }
    }

    /// <summary>
    /// The multiplier only counts above 1, and it scales drains too: 30 with a multiplier of 2 adds
    /// 60, and the result is clamped to the range 0–100.
    /// </summary>
    public void AddEnergy(float amount)
    {
        if (PlayerController.Instance.energyMultiplier > 1)
        {
            amount = amount * PlayerController.Instance.energyMultiplier;
        }

        combatData.energy = Mathf.Clamp(combatData.energy + amount, 0f, 100f);
        UpdateSuperRenderer(combatData.energy);
    }

    public void UseEnergy()
    {
        combatData.energy = 0;
        UpdateSuperRenderer(combatData.energy);
    }

    /// <summary>
    /// Shields never stack, and only a stronger shield replaces the current one: with shieldPower
    /// 40, an amount of 30 is ignored, while 60 sets it to 60. Amounts above 100 pass true to
    /// InitializeShield.
    /// </summary>
    public void AddShield(int amount)
    {
        //if the current shield power is lower  than new shield power, update the shield,otherwise exit
        if (amount > combatData.shieldPower)
        {
            combatData.shieldPower = amount;
        }
        else
        {
            return;
        }

        //if this character doesn't have a shield rendered, spawn a new one
        if(shield == null)
        {
            Transform shieldObject = PoolManager.Pools["Effects"].Spawn("Shield");
            shield = shieldObject.GetComponent<Shield>();
        }
        

        if (amount > 100)
        {
            shield.InitializeShield(transform, combatData.shieldPower, true);
        }
        else
        {
            shield.InitializeShield(transform, combatData.shieldPower, false);
        }
    }

    /// <summary>
    /// Takes a negative damage value and expects the shield field to be set. With shield 30 and
    /// damage -50, it returns -20, and the shield power falls to -20, which removes the shield.
    /// With damage -10, it returns 0 and leaves a shield of 20.
    /// </summary>
    public int CalculateShieldBlock(int _netOutput)
    {
        int output = _netOutput;
        _netOutput += combatData.shieldPower;

        if (_netOutput > 0)
        {
            _netOutput = 0;
        }

        combatData.shieldPower += output;

        shield.UpdateShield(combatData.shieldPower);

        if (combatData.shieldPower <= 0)
        {
            RemoveShieldEffect();
        }

        return _netOutput;
    }

    public int GetMaxHP()
    {
        // Max HP comes from the base data, while GetHP reads the current value.
        return characterData.hp;
    }

    public int GetHP()
    {
        return combatData.hp;
    }

    /// <summary>
    /// Both modifiers can stack in this order: power 11 is halved down to 5, then ×1.5 rounded up
    /// to 8.
    /// </summary>
    public int GetNetAttackDamage()
    {
        float power = combatData.power;
        if (activeStatusEffects.Contains(StatusEffect.ATTACK_DOWN))
        {
            power = Mathf.FloorToInt(power / 2f);
        }
        if (activeStatusEffects.Contains(StatusEffect.ATTACK_UP))
        {
            power = Mathf.CeilToInt(power * 1.5f);
        }
        return (int)power;
    }

    public int GetNetSplashDamage()
    {
        // Enemies use a third of their super value, rounded down; everything else uses the
        // selected PLASMA tech power with the same attack modifiers.
        if (CompareTag("Enemy"))
        {
            return Mathf.FloorToInt(combatData.superValue / 3f);
        }
        else
        {
            float power = Mathf.CeilToInt(TechDataManager.Instance.GetSelectedTechTotalPower(TechType.PLASMA));
            if (activeStatusEffects.Contains(StatusEffect.ATTACK_DOWN))
            {
                power = Mathf.FloorToInt(power / 2f);
            }
            if (activeStatusEffects.Contains(StatusEffect.ATTACK_UP))
            {
                power = Mathf.CeilToInt(power * 1.5f);
            }
            return (int)power;
        }
    }

    public int GetNetSuperDamage(float rawDamage)
    {
        float power = Mathf.CeilToInt(rawDamage);
        if (activeStatusEffects.Contains(StatusEffect.ATTACK_DOWN))
        {
            power = Mathf.FloorToInt(power / 2f);
        }
        if (activeStatusEffects.Contains(StatusEffect.ATTACK_UP))
        {
            power = Mathf.CeilToInt(power * 1.5f);
        }
        return (int)power;
    }

    /// <summary>
    /// The resist modifiers add or subtract 50 percentage points with no clamp, so TakeHit can
    /// receive values below 0 or above 100.
    /// </summary>
    public float GetNetBurnResist()
    {
        float burnResist = combatData.burnResist;
        if (activeStatusEffects.Contains(StatusEffect.BURN_RESIST_DOWN))
        {
            burnResist -= 50f;
        }
        if (activeStatusEffects.Contains(StatusEffect.BURN_RESIST_UP))
        {
            burnResist += 50f;
        }

        return burnResist;
    }

    public float GetNetCryoResist()
    {
        float cryoResist = combatData.cryoResist;
        if (activeStatusEffects.Contains(StatusEffect.CRYO_RESIST_DOWN))
        {
            cryoResist -= 50f;
        }
        if (activeStatusEffects.Contains(StatusEffect.CRYO_RESIST_UP))
        {
            cryoResist += 50f;
        }

        return cryoResist;
    }

    public float GetNetShockResist()
    {
        float shockResist = combatData.shockResist;
        if (activeStatusEffects.Contains(StatusEffect.SHOCK_RESIST_DOWN))
        {
            shockResist -= 50f;
        }
        if (activeStatusEffects.Contains(StatusEffect.SHOCK_RESIST_UP))
        {
            shockResist += 50f;
        }

        return shockResist;
    }

    public float GetNetAcidResist()
    {
        float acidResist = combatData.acidResist;
        if (activeStatusEffects.Contains(StatusEffect.ACID_RESIST_DOWN))
        {
            acidResist -= 50f;
        }
        if (activeStatusEffects.Contains(StatusEffect.ACID_RESIST_UP))
        {
            acidResist += 50f;
        }

        return acidResist;
    }

    public float GetStasisResist()
    {
        return combatData.stasisResist;
    }

    public float GetHackResist()
    {
        return combatData.hackResist;
    }

    public float GetDecayResist()
    {
        return combatData.decayResist;
    }

    public float GetPanicResist()
    {
        return combatData.panicResist;
    }

    public int GetCharacterLevel()
    {
        return characterData.level;
    }

    /// <summary>
    /// Returns the live list rather than a copy; RemoveAllStatusEffects swaps in a new list, so a
    /// reference held from before then goes stale.
    /// </summary>
    public List<StatusEffect> GetActiveStatusEffects()
    {
        return activeStatusEffects;
    }

    /// <summary>
    /// An effect that is already active is left as it is, and its counter is not restarted.
    /// isSureHit forces the effect unless the target is immune; otherwise CheckStatusHitSuccess
    /// rolls. A failed attempt spawns immune or resist text.
    /// </summary>
    public void SetStatusEffect(StatusEffect effect, bool? isSureHit = false)
    {
        if(!activeStatusEffects.Contains(effect))
        {
            bool isImmune;
            bool statusHitSuccessful = CheckStatusHitSuccess(effect, out isImmune);
            Debug.Log("is sure hit " + isSureHit);
            if (statusHitSuccessful || (isSureHit == true && !isImmune))
            {
                activeStatusEffects.Add(effect);
                if (statusEffectRenderer == null && !CompareTag("Block"))
                {
                    // The renderer is parented to root, so it follows the character.
                    Transform buff = PoolManager.Pools["Effects"].Spawn("StatusEffectRenderer", center.position, Quaternion.identity, root);
                    statusEffectRenderer = buff.GetComponent<StatusEffectRenderer>();
                    statusEffectRenderer.SetupStatusEffectRenderer(this);
                }

                if (effect == StatusEffect.STASIS)
                {
                    InitStasis();
                }

                if (effect == StatusEffect.DECAY)
                {
                    InitDecay();
                }

                if (effect == StatusEffect.HACK)
                {
                    InitOverload();
                }

                if (effect == StatusEffect.PANIC)
                {
                    InitPanic();
                }

                if (effect == StatusEffect.DEFENSE_UP)
                {
                    InitDefenseMod();
                }

                if (effect == StatusEffect.DEFENSE_DOWN)
                {
                    InitDefenseMod();
                }

                if (effect == StatusEffect.ATTACK_UP)
                {
                    InitAttackMod();
                }

                if (effect == StatusEffect.ATTACK_DOWN)
                {
                    InitAttackMod();
                }

                if (effect == StatusEffect.BURN_RESIST_UP || effect == StatusEffect.BURN_RESIST_DOWN)
                {
                    InitBurn();
                }

                if (effect == StatusEffect.CRYO_RESIST_UP || effect == StatusEffect.CRYO_RESIST_DOWN)
                {
                    InitCryo();
                }

                if (effect == StatusEffect.SHOCK_RESIST_UP || effect == StatusEffect.SHOCK_RESIST_DOWN)
                {
                    InitShock();
                }

                if (effect == StatusEffect.ACID_RESIST_UP || effect == StatusEffect.ACID_RESIST_DOWN)
                {
                    InitAcid();
                }
            }
            else
            {
                if (isImmune)
                {
                    PoolManager.Pools["Effects"].Spawn("ImmuneText", center.position, Quaternion.identity);
                }
                else
                {
                    PoolManager.Pools["Effects"].Spawn("ResistText", center.position, Quaternion.identity);
                }



            }
        }
    }

    /// <summary>
    /// Removes one occurrence only, and despawns the renderer once the last effect is gone.
    /// </summary>
    public void RemoveStatusEffect(StatusEffect effect)
    {
        if (activeStatusEffects.Contains(effect))
        {
            activeStatusEffects.Remove(effect);
            if (activeStatusEffects.Count == 0 && statusEffectRenderer != null)
            {
                statusEffectRenderer.Despawn();
                statusEffectRenderer = null;
            }
        }
    }

    public void RemoveAllStatusEffects()
    {
        activeStatusEffects = new List<StatusEffect>();
        if (statusEffectRenderer != null)
        {
            statusEffectRenderer.Despawn();
            statusEffectRenderer = null;
        }
    }

    /// <summary>
    /// STASIS, DECAY, PANIC and HACK count as immune at 100 resist or more; otherwise a roll from 0
    /// to 100 must beat the resist, so 30 resist succeeds about 70% of the time. Every other effect
    /// always hits.
    /// </summary>
    public bool CheckStatusHitSuccess(StatusEffect effect, out bool isImmune)
    {
        bool statusHit = false;
        isImmune = false;
        switch (effect)
        {
            case StatusEffect.STASIS:
            if(GetStasisResist() >= 100)
            {
                isImmune = true;
            }
            else 
            if (Random.Range(0f, 100f) > GetStasisResist())
            {
                statusHit = true;
            }
            break;
            case StatusEffect.DECAY:
            if (GetDecayResist() >= 100)
            {
                isImmune = true;
            }
            else
            if (Random.Range(0f, 100f) > GetDecayResist())  
            {
                statusHit = true;
            }
            break;
            case StatusEffect.PANIC:
                if(GetPanicResist() >= 100)
                {
                    isImmune = true;
                }
                if (Random.Range(0f, 100f) > GetPanicResist())
                {
                statusHit = true;
                }
            break;
            case StatusEffect.HACK:
                if(GetHackResist() >= 100)
                {
                    isImmune =true;
                }
                if (Random.Range(0f, 100f) > GetHackResist())
                {
                    statusHit = true;
                }
            break;
            default:
                statusHit = true;
            break;
        }

        if(statusHit)
        {
            Debug.Log(string.Format("Status effect ({0}) hit successfully", effect));
        }
        else
        {
            Debug.Log(string.Format("Status effect ({0}) hit failed", effect));
        }

        return statusHit;
    }

    public bool HasStatusEffect(StatusEffect effect)
    {
        for (int i = 0; i < activeStatusEffects.Count; i++)
        {
            if (activeStatusEffects[i] == effect)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Refreshes the status renderer even when no shield status was active.
    /// </summary>
    public void RemoveShieldEffect()
    {
        if (HasStatusEffect(StatusEffect.SHIELD))
        {
            combatData.shieldPower = 0;
            shield.DespawnShield();
            shield = null;
            RemoveStatusEffect(StatusEffect.SHIELD);
        }

        if (statusEffectRenderer != null) statusEffectRenderer.SetupStatusEffectRenderer(this);
    }

    /// <summary>
    /// Called from DeductActionCount just before the turn ends; each effect found here loses one
    /// turn.
    /// </summary>
    public void ProcessStatusEffects()
    {
        //called at the end of turn,check what status effect is active and perform respective action
        if (HasStatusEffect(StatusEffect.STASIS))
        {
            ProcessStasis();
        }
        if (HasStatusEffect(StatusEffect.PANIC))
        {
            ProcessPanic();
        }
        if (HasStatusEffect(StatusEffect.DECAY))
        {
            TakeDecayDamage();
        }
        if (HasStatusEffect(StatusEffect.HACK))
        {
            ProcessHack();
        }
        if (HasStatusEffect(StatusEffect.ATTACK_UP) || HasStatusEffect(StatusEffect.ATTACK_DOWN))
        {
            ProcessAttackMod();
        }
        if (HasStatusEffect(StatusEffect.DEFENSE_UP) || HasStatusEffect(StatusEffect.DEFENSE_DOWN))
        {
            ProcessDefenseMod();
        }
        if (HasStatusEffect(StatusEffect.BURN_RESIST_UP) || HasStatusEffect(StatusEffect.BURN_RESIST_DOWN))
        {
            ProcessBurn();
        }
        if (HasStatusEffect(StatusEffect.CRYO_RESIST_UP) || HasStatusEffect(StatusEffect.CRYO_RESIST_DOWN))
        {
            ProcessCryo();
        }
        if (HasStatusEffect(StatusEffect.SHOCK_RESIST_UP) || HasStatusEffect(StatusEffect.SHOCK_RESIST_DOWN))
        {
            ProcessShock();
        }
        if (HasStatusEffect(StatusEffect.ACID_RESIST_UP) || HasStatusEffect(StatusEffect.ACID_RESIST_DOWN))
        {
            ProcessAcid();
        }
        
    }

    void InitStasis()
    {
        // Lasts through one end-of-turn check: the next ProcessStatusEffects removes it.
        stasisCounter = 1;
    }

    void ProcessStasis()
    {
        stasisCounter--;

        if(stasisCounter <= 0)
        {
            RemoveStatusEffect(StatusEffect.STASIS);
        }
        
    }

    void InitDecay()
    {
        decayCounter = 3;
    }

    /// <summary>
    /// Objects tagged Player lose 20% of the shared health meter, reduced by the antibiotics
    /// percentage: 200 health gives 40, and 25% antibiotics lowers that to 30. Others lose 20% of
    /// their own hp, so 47 hp gives 9, and under 5 hp the damage rounds to 0. The hit is not
    /// scalable and is not reported to TotalDamageManager.
    /// </summary>
    void TakeDecayDamage()
    {
        HitData hitData = new HitData();
        hitData.actionIntent = ActionIntent.DECAY;
        hitData.colorType = ColorType.None;
        hitData.scalableDamage = false;
        hitData.reportTotalDamage = false;

        if(tag == "Player")
        {
            float decayDamage = 0.2f * HealthMeterManager.Instance.GetCurrentHealth();
            float antibioticsReduction = AbilityManager.Instance.AntibioticsCheck();
            if(antibioticsReduction > 0)
            {
                decayDamage *= ((100 - antibioticsReduction) / 100);
            }
            hitData.hitValue = Mathf.FloorToInt(decayDamage);
        }
        else
        {
            hitData.hitValue = Mathf.FloorToInt(0.2f * combatData.hp);
        }

        TakeHit(hitData);
        // In a DecayZone level the counter never goes down, so decay stays until something else
        // removes it.
        if (CombatManager.Instance.levelRule != LevelRule.DecayZone)
        {
            decayCounter--;
        }  

        if (decayCounter <= 0)
        {
            RemoveStatusEffect(StatusEffect.DECAY);
        }       
    }

    /// <summary>
    /// Hack lasts three turns, and objects tagged Player also register it with
    /// CharacterSuperManager under their pod ID, which ProcessHack releases on expiry.
    /// </summary>
    void InitOverload()
    {
        overloadCounter = 3;

        if(CompareTag("Player"))
        {
            CharacterSuperManager.Instance.SetHack(BattleTeamManager.Instance.GetPodID(this));
        }
    }

    void ProcessHack()
    {
        overloadCounter--;

        if(overloadCounter <= 0)
        {
            RemoveStatusEffect(StatusEffect.HACK);

            if (CompareTag("Player"))
            {
                CharacterSuperManager.Instance.RemoveHack(BattleTeamManager.Instance.GetPodID(this));
            }
        }

    }

    void InitPanic()
    {
        panicCounter = 1;
    }

    void ProcessPanic()
    {
        panicCounter--;

        if (panicCounter <= 0)
        {
            RemoveStatusEffect(StatusEffect.PANIC);
        }
    }

    /// <summary>
    /// DEFENSE_UP and DEFENSE_DOWN share this counter, so adding either one restarts it at 3, and
    /// when it expires both are removed.
    /// </summary>
    void InitDefenseMod()
    {
        defenseModCounter = 3;
    }

    void ProcessDefenseMod()
    {
        defenseModCounter--;

        if(defenseModCounter == 0)
        {
            RemoveStatusEffect(StatusEffect.DEFENSE_DOWN);
            RemoveStatusEffect(StatusEffect.DEFENSE_UP);
        }
    }
    /// <summary>
    /// ATTACK_UP and ATTACK_DOWN share one three-turn counter in the same way as the defence
    /// modifiers.
    /// </summary>
    void InitAttackMod()
    {
        attackModCounter = 3;
    }

    void ProcessAttackMod()
    {
        attackModCounter--;

        if (attackModCounter == 0)
        {
            RemoveStatusEffect(StatusEffect.ATTACK_DOWN);
            RemoveStatusEffect(StatusEffect.ATTACK_UP);
        }
    }

    /// <summary>
    /// Each elemental resist counter in this group is shared by that element's UP and DOWN effects
    /// and lasts three turns.
    /// </summary>
    void InitBurn()
    {
        burnModCounter = 3;
    }

    void ProcessBurn()
    {
        burnModCounter--;

        if (burnModCounter <= 0)
        {
            RemoveStatusEffect(StatusEffect.BURN_RESIST_UP);
            RemoveStatusEffect(StatusEffect.BURN_RESIST_DOWN);
        }
    }

    void InitCryo()
    {
        cryoModCounter = 3;
    }

    void ProcessCryo()
    {
        cryoModCounter--;

        if (cryoModCounter <= 0)
        {
            RemoveStatusEffect(StatusEffect.CRYO_RESIST_UP);
            RemoveStatusEffect(StatusEffect.CRYO_RESIST_DOWN);
        }
    }

    void InitShock()
    {
        shockModCounter = 3;
    }

    void ProcessShock()
    {
        shockModCounter--;

        if (shockModCounter <= 0)
        {
            RemoveStatusEffect(StatusEffect.SHOCK_RESIST_UP);
            RemoveStatusEffect(StatusEffect.SHOCK_RESIST_DOWN);
        }
    }

    void InitAcid()
    {
        acidModCounter = 3;
    }

    void ProcessAcid()
    {
        acidModCounter--;

        if (acidModCounter <= 0)
        {
            RemoveStatusEffect(StatusEffect.ACID_RESIST_UP);
            RemoveStatusEffect(StatusEffect.ACID_RESIST_DOWN);
        }
    }

    public virtual void InitializeHealthRenderer()
    {

    }

    public virtual void UpdateHealthRenderer(int damageDelta)
    {

    }

    public virtual void UpdateSuperRenderer(float energyAmount)
    {

    }

    public void ResetAttachmentRotation()
    {
        attachmentRoot.rotation = Quaternion.identity;
    }

    /// <summary>
    /// Resets first so the result is always exactly 180° about the z axis, not an extra half-turn
    /// on top of the current rotation.
    /// </summary>
    public void InvertAttachmentRotation()
    {
        ResetAttachmentRotation();
        attachmentRoot.Rotate(Vector3.forward * 180);
    }

    /// <summary>
    /// Parents the thrusters to the first spawn point so they move with it; nothing spawns when the
    /// list is empty.
    /// </summary>
    public void FireThrusters()
    {
        if (attackSpawnPoints.Count > 0)
        {
            Transform thrusters = PoolManager.Pools["Effects"].Spawn("Thrusters", attackSpawnPoints[0].position, Quaternion.identity);
            thrusters.GetComponent<Thrusters>().InitializeThrusters(combatData.colorType);
            thrusters.SetParent(attackSpawnPoints[0]);
        }
    }

    public virtual void Destroy()
    {
        Transform explosion = PoolManager.Pools["Effects"].Spawn("Explosion", center.position, Quaternion.identity);
        explosion.GetComponent<Explosion>().SetupExplosion(deathExplosionSize);
        Despawn();
    }

    public virtual void Revive()
    {
        
    }

    public virtual void FadeOut()
    {
        anim.Play("FadeOut");
    }

    /// <summary>
    /// Hands root to SpawnManager along with blockType, and deactivates it after unhooking any
    /// horcruxes.
    /// </summary>
    public virtual void Despawn()
    {
        if (hookToHorcrux)
        {
            HorcruxManager.Instance.UnhookHorcruxes();
        }
        SpawnManager.Instance.Despawn(root.gameObject, blockType);
        root.gameObject.SetActive(false);
    }
}
