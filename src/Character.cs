/*
 * Holds one character's full stat sheet on top of the saved Entity fields and turns its database
 * row ids into localized text, assets and progression values. Name, title, race, super, ability
 * and shoutout strings come from Google2u tables, with the stored language preference (or
 * GameManager.language for shoutouts) choosing the column. Rank values are derived from level in
 * steps of 20 and checked against per-character metadata in CharacterDataUtility. The medal
 * properties read the owned card count from CharacterDataManager rather than this object's own
 * quantity field.
 */
using System.Collections.Generic;
using UnityEngine;

using Google2u;

[System.Serializable]
public class Character : Entity {

	/// <summary>
	/// Cache for the localized name; GetEntityDisplayName overwrites it for PUFF and ENEMY types
	/// and returns it unchanged for any other type.
	/// </summary>
	public string displayName;
    public string displayTitle;
    public string displayRace;

    /// <summary>
    /// Row ids used as keys into TitleDB and RaceDB; displayTitle and displayRace hold the text
    /// last looked up from them.
    /// </summary>
    public TitleDB.rowIds title;
    public RaceDB.rowIds race;
	public int hp;
    public int shieldPower;
	public int defense;
	public float energy;
    public int power;
    public int shots;

    public ColorType colorType;

    public int vampiric;

    public int burn;
    public int cryo;
    public int shock;
    public int acid;

    public float burnResist;
    public float cryoResist;
    public float shockResist;
    public float acidResist;
    public float stasisResist;
    public float decayResist;
    public float panicResist;
    public float hackResist;

    public int combat;
    public int intel;
    public int support;
    public int medic;

    public SuperDB.rowIds super;
    /// <summary>
    /// Value substituted for {0} in the super description text; abilityValue plays the same role
    /// for the ability description.
    /// </summary>
    public float superValue;

    public AbilityDB.rowIds ability;
    public float abilityValue;
    public int abilityLimit;

    [Tooltip("Turn starts at 1")]
    public int specialAttackTurn = 2;

    public MissionLogDB.rowIds missionLog;
    public float missionLogValue;

    public ShoutoutDB.rowIds shoutout;

    public Character CloneCharacter()
    {
        // Copies every serialized field into a fresh Character; all of them are value types, enums
        // or strings, so changing the clone leaves the source untouched. CopyValues assigns
        // exactly the same set of fields, so a new field must be added to both.
        Character cloned = new Character();
        cloned.name = this.name;
        cloned.level = this.level;
        cloned.quantity = this.quantity;
        cloned.unlocked = this.unlocked;
        cloned.displayName = this.displayName;
        cloned.title = this.title;
        cloned.displayTitle = this.displayTitle;
        cloned.race = this.race;
        cloned.displayRace = this.displayRace;
        cloned.hp = this.hp;
        cloned.shieldPower = this.shieldPower;
        cloned.defense = this.defense;
        cloned.energy = this.energy;
        cloned.power = this.power;
        cloned.shots = this.shots;
        cloned.colorType = this.colorType;
        cloned.vampiric = this.vampiric;
        cloned.burn = this.burn;
        cloned.cryo = this.cryo;
        cloned.shock = this.shock;
        cloned.acid = this.acid;
        cloned.burnResist = this.burnResist;
        cloned.cryoResist = this.cryoResist;
        cloned.shockResist = this.shockResist;
        cloned.acidResist = this.acidResist;
        cloned.stasisResist = this.stasisResist;
        cloned.hackResist = this.hackResist;
        cloned.decayResist = this.decayResist;
        cloned.panicResist = this.panicResist;
        cloned.combat = this.combat;
        cloned.intel = this.intel;
        cloned.support = this.support;
        cloned.medic = this.medic;
        cloned.super = this.super;
        cloned.superValue = this.superValue;
        cloned.ability = this.ability;
        cloned.abilityValue = this.abilityValue;
        cloned.abilityLimit = this.abilityLimit;
        cloned.missionLog = this.missionLog;
        cloned.missionLogValue = this.missionLogValue;
        cloned.shoutout = this.shoutout;
        cloned.specialAttackTurn = this.specialAttackTurn;
 
        return cloned;
    }

    // for SO only deep copy
    public void CopyValues(Character refData)
    {
        // Overwrites this instance from refData field by field, keeping this object's identity so
        // existing references to it see the new values.
        name = refData.name; level = refData.level; quantity = refData.quantity; unlocked = refData.unlocked;
        displayName = refData.displayName; title = refData.title; displayTitle = refData.displayTitle; 
        race = refData.race; displayRace = refData.displayRace;
        hp = refData.hp; shieldPower = refData.shieldPower; 
        defense = refData.defense; energy = refData.energy; power = refData.power; shots = refData.shots;
        colorType = refData.colorType;
        vampiric = refData.vampiric;
        burn = refData.burn; cryo = refData.cryo; shock = refData.shock; acid = refData.acid;
        burnResist = refData.burnResist; cryoResist = refData.cryoResist; shockResist = refData.shockResist; acidResist = refData.acidResist;
        stasisResist = refData.stasisResist; hackResist = refData.hackResist; decayResist = refData.decayResist; panicResist = refData.panicResist;
        combat = refData.combat; intel = refData.intel; support = refData.support; medic = refData.medic;
        super = refData.super; superValue = refData.superValue;
        ability = refData.ability; abilityValue = refData.abilityValue; abilityLimit = refData.abilityLimit;
        missionLog = refData.missionLog; missionLogValue = refData.missionLogValue;
        shoutout = refData.shoutout;
        specialAttackTurn = refData.specialAttackTurn;
    }

    public string GetEntityDisplayName(EntityType entityType)
    {
        switch (entityType)
        {
            case EntityType.PUFF:
                // Enum.Parse needs name to match a CharacterNameDB row id exactly and throws for
                // any other value; the language preference is used as the column index of the
                // localized string.
                CharacterNameDB.rowIds characterDBRow = (CharacterNameDB.rowIds)System.Enum.Parse(typeof(CharacterNameDB.rowIds), name);
                displayName = Google2u.CharacterNameDB.Instance.GetRow(characterDBRow).GetStringDataByIndex(PlayerPrefs.GetInt("Language"));
                break;
            case EntityType.ENEMY:
                // Same lookup against EnemyNameDB for enemies.
                EnemyNameDB.rowIds enemyDBRow = (EnemyNameDB.rowIds)System.Enum.Parse(typeof(EnemyNameDB.rowIds), name);
                displayName = Google2u.EnemyNameDB.Instance.GetRow(enemyDBRow).GetStringDataByIndex(PlayerPrefs.GetInt("Language"));
                break;
            default:
                break;
        }

        return displayName;
    }

    public string GetEntityTitle()
    {
        // Looks up and caches the localized title in displayTitle before returning it;
        // GetEntityRace does the same for race.
        displayTitle = TitleDB.Instance.GetRow(title).GetStringDataByIndex(PlayerPrefs.GetInt("Language"));

        return displayTitle;
    }

    public string GetEntityRace()
    {
        displayRace = Google2u.RaceDB.Instance.GetRow(race).GetStringDataByIndex(PlayerPrefs.GetInt("Language"));

        return displayRace;
    }

    public string GetShoutOut()
    {
        // Uses GameManager.language as the column index instead of the stored language preference
        // read by the other lookups.
        return Google2u.ShoutoutDB.Instance.GetRow(shoutout).GetStringDataByIndex(GameManager.language);
    }

    public int GetRank()
    {
        // Counts the multiples of 20 that lie strictly below level, i.e. (level - 1) / 20 for
        // levels of 1 and up: level 20 gives 0, level 21 gives 1, level 40 gives 1, level 41 gives
        // 2. The inner check always holds inside the loop.
        int rank = 0;
        int level = 20; // character at least level one try to get value
        while (level < this.level)
        {
            if (this.level > level)
            {
                rank++;
            }
            level += 20;
        }
        return rank;
    }

    /// <summary>
    /// Maximum Rank starts at 1 although constant rank is zero
    /// </summary>
    /// <returns>Character Max Rank</returns>
    public int GetMaxRank()
    {
        // Scans the metadata list for an entry with this name; if several match, the last one
        // wins, and 0 is returned when none does.
        int maxRank = 0;

        for (int i = 0; i < CharacterDataUtility.Instance.characterMetadata.list.Count; i++)
        {
            if (CharacterDataUtility.Instance.characterMetadata.list[i].name == this.name)
            {
                maxRank = CharacterDataUtility.Instance.characterMetadata.list[i].maxRank;
            }
        }

        return maxRank;
    }

    public bool isMaxedRank
    {
        get
        {
            // True when the current rank is the last one: with a max rank of 3, levels 41 through
            // 60 give rank 2 and so return true.
            if (GetRank() + 1 == GetMaxRank())
                return true;
            else
                return false;
        }
    }

    public bool isMaxedProgress
    {
        get
        {
            // True only at exactly the top level for the max rank, e.g. level 60 when max rank is
            // 3; any other level, including one above it, gives false.
            if (this.level == GetMaxRank() * 20)
                return true;
            else
                return false;
        }
    }

    public List<LootData> GetRankUpRequirements()
    {
        List<LootData> requirements = new List<LootData>();
        // Picks the requirement list for the current rank from the matching metadata entry; with
        // no matching entry the empty list created above is returned.
        for (int i = 0; i < CharacterDataUtility.Instance.characterMetadata.list.Count; i++)
        {
            if (CharacterDataUtility.Instance.characterMetadata.list[i].name == this.name)
            {
                requirements = CharacterDataUtility.Instance.characterMetadata.list[i].rankRequirements[this.GetRank()].list;
            }
        }
        return requirements;
    }

    public string GetSuperName()
    {
        return Google2u.SuperDB.Instance.GetRow(super).GetStringDataByIndex(PlayerPrefs.GetInt("Language"));
    }

    public string GetSuperDescription()
    {
        // The super's enum name must also exist as a SuperDescriptionDB row id, or Enum.Parse
        // throws.
        SuperDescriptionDB.rowIds row = (SuperDescriptionDB.rowIds)System.Enum.Parse(typeof(SuperDescriptionDB.rowIds), super.ToString());

        string scriptDescription = Google2u.SuperDescriptionDB.Instance.GetRow(row).GetStringDataByIndex(PlayerPrefs.GetInt("Language"));

        // Only the {0} placeholder is filled, with superValue, and only when present; afterwards
        // the two-character sequence backslash-n in the table text becomes a real line break.
        if (scriptDescription.Contains("{0}"))
        {
            scriptDescription = string.Format(scriptDescription, superValue);
        }

        scriptDescription = scriptDescription.Replace("\\n", System.Environment.NewLine);

        return scriptDescription;
    }

    public string GetAbilityName()
    {
        return Google2u.AbilityDB.Instance.GetRow(ability).GetStringDataByIndex(PlayerPrefs.GetInt("Language"));
    }

    public string GetAbilityDescription()
    {
        // Maps the ability's enum name to its description row the same way; unlike the super
        // description, backslash-n sequences are left as they are.
        AbilityDescriptionDB.rowIds row = (AbilityDescriptionDB.rowIds)System.Enum.Parse(typeof(AbilityDescriptionDB.rowIds), ability.ToString());

        string scriptDescription = Google2u.AbilityDescriptionDB.Instance.GetRow(row).GetStringDataByIndex(PlayerPrefs.GetInt("Language"));

        if (scriptDescription.Contains("{0}"))
        {
            scriptDescription = string.Format(scriptDescription, abilityValue);
        }

        return scriptDescription;
    }

    public GameObject GetPod()
    {
        Character characterData = this;
        // Loads the pod prefab by naming convention, e.g. a character named Buddy loads
        // Pods/BuddyPod, and pushes this character's stats into its CombatCharacter before
        // returning it; if no prefab exists the cast yields null and the GetComponent call throws.
        GameObject prefab = Resources.Load(string.Format("Pods/{0}Pod", name)) as GameObject; // USE FOR BATTLE YOUR POD
        prefab.GetComponent<CombatCharacter>().InitializeStats(characterData);
        return prefab;
    }

    public GameObject GetEnemy()
    {
        // Returns null when no prefab exists under Enemies with this name.
        return Resources.Load("Enemies/" + this.name) as GameObject;
    }

    public Sprite GetCard()
    {
        return CharacterDataUtility.Instance.GetCard(this.name);
    }

    public UnityEngine.Sprite GetSuperIcon()
    {
        return CharacterDataUtility.Instance.GetSuperIcon(this.super);
    }

    /// <summary>
    /// -1 for incorrect numbers
    /// 0 is common ... , THis is different from metadata
    /// </summary>
    public int rarity
    {
        get
        {
            return CharacterDataUtility.Instance.GetCharacterRarity(this.name);
        }
    }

    public bool hasEventBonus
    {
        get
        {
            // True when either the race or the color matches the current bonus set in
            // GameParadigmManager.
            if (race == GameParadigmManager.raceBonus || colorType == GameParadigmManager.colorBonus)
                return true;
            return false;
        }
    }

    public int medalsClaimable
    {
        get
        {
            int medalsGained = 0;
            int consumableQuantity = 0;
            // Reads the saved card count for this name, not this object's inherited quantity
            // field.
            int quantity = CharacterDataManager.Instance.GetCharacterQuantity(this.name);
            Rarity rarity = (Rarity)this.rarity;
            // Picks the medal amount per card batch by rarity; any value outside the four listed
            // rarities yields 0 medals.
            switch (rarity)
            {
                case Rarity.COMMON:
                    medalsGained = GameSettings.commonMedalClaim;
                    break;
                case Rarity.RARE:
                    medalsGained = GameSettings.rareMedalClaim;
                    break;
                case Rarity.EPIC:
                    medalsGained = GameSettings.epicMedalClaim;
                    break;
                case Rarity.LEGENDARY:
                    medalsGained = GameSettings.legendaryMedalClaim;
                    break;
                default:
                    medalsGained = 0;
                    break;
            }

            // Finds the first i where quantity - 10i goes negative, so consumableQuantity becomes
            // quantity / 10 rounded down: 25 cards stop at i = 3 and give 2.
            for (int i = 1; i < int.MaxValue; i++)
            {
                if (quantity - (i * 10) < 0)
                {
                    consumableQuantity = i - 1;
                    break;
                }
            }

            // Below 10 cards (0 batches) the count is raised to 1, so 7 cards still give
            // medalsGained × 1.
            if (consumableQuantity <= 0)
            {
                consumableQuantity = 1;
            }

            return medalsGained * consumableQuantity;
        }
    }

    public int consumableQuantityForMedals
    {
        get
        {
            // Uses the same batch count as medalsClaimable, times the card cost per batch: 25
            // cards give 2 × cardsToMedalCost, and fewer than 10 still give 1 × cardsToMedalCost.
            int consumableQuantity = 0;
            int quantity = CharacterDataManager.Instance.GetCharacterQuantity(this.name);

            for (int i = 1; i < int.MaxValue; i++)
            {
                if (quantity - (i * 10) < 0)
                {
                    consumableQuantity = i - 1;
                    break;
                }
            }

            if (consumableQuantity <= 0)
            {
                consumableQuantity = 1;
            }

            return consumableQuantity * GameSettings.cardsToMedalCost;
        }
    }
}
