/*
 * Base behaviour for pooled combat actions, used by shots, supers and support effects.
 * InitializeAction takes the caster's tag, settles the targeting mode, copies combat values into
 * combatData, counts the action and builds the target list. The list flips sides for a panicked
 * enemy. It also sets colour and trail, plays a start sound and may register with the vaporizer.
 * Update despawns the action once it leaves the play area. ApplyHit filters by tag pairs, works
 * out an output value by intent, fills a HitData and hands it to the target's CombatCharacter.
 * Despawn returns the object to the pool named by poolName and deducts the action count taken at
 * start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google2u;
using PathologicalGames;
using UnityEngine;

public class CharacterAction : MonoBehaviour
{

    #region PROTECTED MEMBERS

    protected CombatCharacter characterRef;
    /// <summary>
    /// Base amount for SUPERDAMAGE. Subclasses set it after the base InitializeAction, usually from
    /// combatData.superValue.
    /// </summary>
    protected float rawDamage;
    protected Character combatData = new Character();

    #endregion

    #region PUBLIC MEMBERS
    public ActionIntent actionIntent;
    public ActionTarget actionTarget;
    public StatusEffect[] applyStates;
    public StatusEffect[] nullifyStates;
    public string poolName;
    public bool addEnergy;
    public bool despawnOnHit;
    public bool hasTrail;
    public GameObject[] colorVariations;
    public bool scalableDamage;
    public bool reportTotalDamage;
    public bool vaporizable;
    public bool isExplosiveHit;
    public bool countActions = true;
    public float bonusMultiplier = 1.0f;
    public string initSound = string.Empty;
    public string hitSound = string.Empty;

    #endregion

    /// <summary>
    /// Output of the most recent ApplyHit. It is recalculated on each qualifying hit before being
    /// copied into HitData.hitValue.
    /// </summary>
    protected int totalOutPut;

    #region PRIVATE MEMBERS

    [HideInInspector]
    public int targetIndex;
    private ActionTarget activeActionTarget = ActionTarget.DEFAULT;
    protected List<CombatCharacter> combatTarget = new List<CombatCharacter>();
    protected bool isSureHit;

    #endregion

    #region GENERAL METHODS

    public virtual void InitializeAction(CombatCharacter _characterData, int? overrideTargetIndex = 0, ActionTarget? targetOverride = ActionTarget.DEFAULT, bool? _isSureHit = false, params string[] param)
    {
        // The action takes the caster's tag, and every later tag check in targeting, ApplyHit and
        // subclasses relies on that.
        tag = _characterData.tag;

        // The nullable arguments are read with .Value, so callers must not pass null explicitly.
        targetIndex = overrideTargetIndex.Value;

        isSureHit = _isSureHit.Value;

        // DEFAULT means keep the inspector's actionTarget. Any other value replaces it for this
        // run only.
        if (targetOverride == ActionTarget.DEFAULT)
        {
            activeActionTarget = actionTarget;
        }
        else
        {
            activeActionTarget = targetOverride.Value;
        }

        CharacterSuperManager.Instance.ToggleSuperBlock(true, this);
        this.characterRef = _characterData;

        combatData.CopyValues(characterRef.combatData);

        // Pairs with DeductActionCount in Despawn. Both read countActions, so changing it while
        // the action is live would unbalance the count.
        if (countActions)
        {
            characterRef.AddActionCount();
        }

        // A panicked enemy takes targets from the mirrored lists, so its ALL_ENEMY picks the
        // player pods.
        if (gameObject.CompareTag("Enemy") && characterRef.HasStatusEffect(StatusEffect.PANIC))
        {
            combatTarget = GetPanicCombatTarget();
        }
        else
        {
            combatTarget = GetCombatTarget();
        }

        SetColor(combatData.colorType);

        if (initSound != string.Empty) { AudioManager.Instance.Play(initSound); }

        if (vaporizable) { ShotVaporizer.Instance.AddVaporizableAction(this); }
    }

    protected void SetColor(ColorType colorType)
    {
        // Turns off every variation, then turns on the one for the colour. The enum value is
        // one-based here: a value of 1 selects element 0.
        if (colorVariations.Length > 0)
        {
            for (int i = 0; i < colorVariations.Length; i++)
            {
                colorVariations[i].SetActive(false);
            }
            colorVariations[((int)colorType) - 1].SetActive(true);
        }

        if (hasTrail)
        {
            // A pooled trail is spawned and told to follow this transform in the given colour.
            Transform trail = PoolManager.Pools["Effects"].Spawn("Trail");
            Trail t = trail.GetComponent<Trail>();
            t.InitializeTrail(transform, colorType);
        }
    }

    public virtual void Update()
    {
        CheckBounds();
    }

    private void CheckBounds()
    {
        // Play area is x from -6 to 6 and y from -2 to 12. A shot at y = 12.5 despawns on its next
        // Update.
        if (transform.position.x < -6 || transform.position.x > 6 || transform.position.y > 12 || transform.position.y < -2) 
        {
            Despawn();
        }
    }
    #endregion

    #region COLLISION / HIT
    public void ApplyHit(Transform _other, Vector3 hitPos = new Vector3(), string hitSfx = null)
    {
        if (_other == null) { Debug.LogWarning("No Transform was passed for this method"); return; }


        // Hits are accepted only for these pairs: opposing sides, a player action on a block, an
        // enemy on an enemy while the caster is panicked, and a player on a player for heal,
        // energy boost or shield. Any other pair does nothing.
        if (_other.CompareTag("Enemy") && CompareTag("Player")
            || _other.CompareTag("Player") && CompareTag("Enemy")
            || _other.CompareTag("Block") && CompareTag("Player")
            || _other.CompareTag("Enemy") && CompareTag("Enemy") && characterRef.HasStatusEffect(StatusEffect.PANIC)
            || _other.CompareTag("Player") && CompareTag("Player") && (actionIntent == ActionIntent.HEAL || actionIntent == ActionIntent.ENERGYBOOST || actionIntent == ActionIntent.SHIELD))
        {
            HitData hit = new HitData
            {
                actionIntent = actionIntent,
                colorType = combatData.colorType,
                scalableDamage = scalableDamage,
                reportTotalDamage = reportTotalDamage,
                isSureHit = isSureHit
            };


            switch (hit.actionIntent)
            {
                case ActionIntent.DAMAGE:
                    // Damage values come from the caster's current figures and are floored to
                    // whole numbers.
                    totalOutPut = Mathf.FloorToInt(characterRef.GetNetAttackDamage());
                    break;
                case ActionIntent.SPLASHDAMAGE:
                    int critModifier = 1;
                    // A critical hit is rolled only for player splash damage and doubles it. For
                    // example, 7.6 splash with a crit becomes floor(15.2) = 15.
                    if (CompareTag("Player") && AbilityManager.Instance.CriticalHitCheck())
                    {
                        critModifier = 2;
                    }                    
                    totalOutPut = Mathf.FloorToInt(characterRef.GetNetSplashDamage() * critModifier);
                    break;
                case ActionIntent.SUPERDAMAGE:
                    totalOutPut = Mathf.FloorToInt(characterRef.GetNetSuperDamage(rawDamage));
                    break;
                case ActionIntent.HEAL:
                    // Support and special intents use the copied superValue directly, floored. For
                    // example, 12.9 becomes 12.
                    totalOutPut = Mathf.FloorToInt(combatData.superValue);
                    break;
                case ActionIntent.ENERGYBOOST:
                    totalOutPut = Mathf.FloorToInt(combatData.superValue);
                    break;
                case ActionIntent.ENERGYDRAIN:
                    totalOutPut = Mathf.FloorToInt(combatData.superValue);
                    break;
                case ActionIntent.SHIELD:
                    totalOutPut = Mathf.FloorToInt(combatData.superValue);
                    break;
                case ActionIntent.BOOM:
                    totalOutPut = Mathf.FloorToInt(combatData.superValue);
                    break;
            }

            if (hit.actionIntent == ActionIntent.DAMAGE || hit.actionIntent == ActionIntent.SPLASHDAMAGE || hit.actionIntent == ActionIntent.SUPERDAMAGE) 
            { 
                // Elemental bonuses from combatData are added only to the three damaging intents.
                hit.AddBonuses(combatData.burn, combatData.cryo, combatData.shock, combatData.acid, 0, 0, 0, 0);
            }

            // The state lists are only created when the inspector arrays have entries.
            if (applyStates.Length > 0)
            {
                hit.applyStates = new List<StatusEffect>();
                for (int i = 0; i < applyStates.Length; i++)
                {
                    hit.applyStates.Add(applyStates[i]);
                }
            }

            if (nullifyStates.Length > 0)
            {
                hit.nullifyStates = new List<StatusEffect>();
                for (int i = 0; i < nullifyStates.Length; i++)
                {
                    hit.nullifyStates.Add(nullifyStates[i]);
                }
            }

            // A hit position of Vector3.zero means no hit effect, which is why subclasses pass
            // Vector3.zero.
            if (!(hitPos == Vector3.zero))
            {
                SpawnHitEffect(hitPos, Quaternion.identity);
            }

            if (hitSfx != string.Empty)
            {
                AudioManager.Instance.Play(hitSfx);
            }

            hit.hitValue = totalOutPut;

            // The hit effect and sound above still play when the transform has no CombatCharacter.
            // Only the hit itself is skipped.
            if (_other.GetComponent<CombatCharacter>())
            {
                _other.GetComponent<CombatCharacter>().TakeHit(hit);
            }

            // Energy is gained only when a WARPOD caster lands plain DAMAGE from an action flagged
            // addEnergy.
            if (characterRef.blockType == BlockType.WARPOD && actionIntent == ActionIntent.DAMAGE && addEnergy)
            {
                characterRef.AddEnergy(GameSettings.energyGainPerBounce);
            }

            if (despawnOnHit)
            {
                Despawn();
            }
        }
    }
    #endregion

    #region FORMULAS
    /// <summary>
    /// Builds the target list from activeActionTarget. The ALL_ cases return the managers' own list
    /// objects, not copies.
    /// </summary>
    public List<CombatCharacter> GetCombatTarget()
    {
        List<CombatCharacter> targetList = new List<CombatCharacter>(0);

        switch (activeActionTarget)
        {
            case ActionTarget.ALL_ENEMY:
                targetList = SpawnManager.Instance.enemyList;
                break;
            case ActionTarget.ALL_PLAYER:
                targetList = BattleTeamManager.Instance.warPods;
                break;
            case ActionTarget.RANDOM_ENEMY:
                
                // A player's random enemy comes from the spawn manager. An enemy's random target
                // is a war pod, drawn repeatedly until one is not named DummyPod.
                if (transform.CompareTag("Player"))
                {                                       
                    targetList.Add(SpawnManager.Instance.GetRandomEnemyFromList());
                }
                else
                {
                    CombatCharacter warpod = BattleTeamManager.Instance.warPods[UnityEngine.Random.Range(0, BattleTeamManager.Instance.warPods.Count)];

                    do
                    {
                        //skip dummy pods
                        warpod = BattleTeamManager.Instance.warPods[UnityEngine.Random.Range(0, BattleTeamManager.Instance.warPods.Count)];
                    }
                    while (warpod.name == "DummyPod");
                    
                    targetList.Add(warpod);
                }
                break;
            case ActionTarget.RANDOM_PLAYER:
                CombatCharacter randomWarpod = BattleTeamManager.Instance.warPods[UnityEngine.Random.Range(0, BattleTeamManager.Instance.warPods.Count)];

                do
                {
                    //skip dummy pods
                    randomWarpod = BattleTeamManager.Instance.warPods[UnityEngine.Random.Range(0, BattleTeamManager.Instance.warPods.Count)];
                }
                while (randomWarpod.name == "DummyPod");
                
                targetList.Add(randomWarpod);
                break;
            // COLLISION actions find their target by contact, so the list stays empty.
            case ActionTarget.COLLISION:
                break;
        }

        return targetList;
    }

    /// <summary>
    /// Mirror of GetCombatTarget used for a panicked enemy, with enemy and player sources swapped.
    /// </summary>
    public List<CombatCharacter> GetPanicCombatTarget()
    {
        List<CombatCharacter> targetList = new List<CombatCharacter>(0);

        switch (activeActionTarget)
        {
            case ActionTarget.ALL_ENEMY:
                targetList = BattleTeamManager.Instance.warPods;
                break;
            case ActionTarget.ALL_PLAYER:
                targetList = SpawnManager.Instance.enemyList;
                break;
            case ActionTarget.RANDOM_ENEMY:
                targetList.Add(BattleTeamManager.Instance.warPods[UnityEngine.Random.Range(0, BattleTeamManager.Instance.warPods.Count)]);
                break;
            case ActionTarget.RANDOM_PLAYER:
                targetList.Add(SpawnManager.Instance.GetRandomEnemyFromList());
                break;
            case ActionTarget.COLLISION:
                break;
        }

        return targetList;
    }
    #endregion

    #region SPAWNERS
    public void SpawnHitEffect(Vector3 pos, Quaternion rot)
    {

        // Only damaging intents get an impact effect. Explosive hits use Explosion. Otherwise
        // HitEffect is used, except SUPERDAMAGE, which gets neither.
        if (actionIntent == ActionIntent.DAMAGE 
            || actionIntent == ActionIntent.SPLASHDAMAGE 
            || actionIntent == ActionIntent.BOOM
            || actionIntent == ActionIntent.DECAY
            || actionIntent == ActionIntent.SUPERDAMAGE)
        {
            if (isExplosiveHit)
            {
                PoolManager.Pools["Effects"].Spawn("Explosion", pos, rot);
            }
            else
            {
                if (actionIntent != ActionIntent.SUPERDAMAGE)
                {
                    PoolManager.Pools["Effects"].Spawn("HitEffect", pos, rot);
                }
            }
        }
    }
    #endregion

    #region DESTROYING

    public virtual void Despawn()
    {
        // The activeSelf check keeps a second call on an already inactive object from deducting
        // the action count again.
        if (gameObject.activeSelf)
        {
            if (countActions)
            {
                characterRef.DeductActionCount();
            }

            // Coroutines stop before the object goes back to the pool, so a pending routine can't
            // run on a reused instance.
            StopAllCoroutines();
            PoolManager.Pools[poolName].Despawn(transform);
        }
    }

    /// <summary>
    /// Goes through the same path as Despawn, including the action count.
    /// </summary>
    public void Vaporize()
    {
        Despawn();
    }

    #endregion

 protected void OverrideTargetUsingTargeter() 
    {
        // Applies only to a player action whose caster is not panicked, and only while the
        // targeter has a selection.
        if (Targeter.Instance.GetTarget() != null && CompareTag("Player") && !characterRef.HasStatusEffect(StatusEffect.PANIC))
        {
            // Copies the list first, because it may be a manager's own list, and clearing that
            // would empty the shared roster.
            combatTarget = new List<CombatCharacter>(combatTarget);
            combatTarget.RemoveAll(obj => HandlePredicate(obj));
            combatTarget.Clear();
            combatTarget.Add((CombatCharacter)Targeter.Instance.GetTarget());
            targetIndex = 0;
        }

        // Clamps the index. Index 3 with two targets becomes 1, and an empty list ends at 0.
        if (targetIndex >= combatTarget.Count)
        {
            targetIndex = combatTarget.Count - 1;
        }

        if (targetIndex < 0)
        {
            targetIndex = 0;
        }
    }

    private bool HandlePredicate(CombatCharacter obj)
    {
        return true;
    }
}
