/*
 * Displays one tech upgrade tile for a tech type and tier. InitializeTechBlock reads the current
 * level from TechDataManager and, from it, sets the level text, max-level background, icon tint,
 * power labels, selected marker and the two loot types needed to upgrade. The cached level and
 * loot fields feed canLevelUp, which drives the level-up arrow. InspectTech passes this block to
 * the inspector, but only once the tech has a level.
 */
using UnityEngine;
using UnityEngine.UI;

public class TechBlock : MonoBehaviour
{
    [HideInInspector]
    public TechType techType;
    public Text levelLabel;
    public Image icon;
    public GameObject[] backgrounds;
    public Text powerLabel;
    public Text powerValueLabel;
    public Text bonusPowerValueLabel;
    public GameObject levelUpArrow;
    public GameObject selected;
    [HideInInspector]
    public int tierIndex;

    private Loot _loot0;
    [HideInInspector]
    public Loot loot0 { get { return _loot0; } }
    private Loot _loot1;
    [HideInInspector]
    public Loot loot1 { get { return _loot1; } }
    private int _currentLevel;
    [HideInInspector]
    public int currentLevel { get { return _currentLevel; } }

    public void InitializeTechBlock(TechType _techType, int _tierIndex)
    {
        techType = _techType;
        tierIndex = _tierIndex;

        // Level 0 means the tech is still locked: it gets the Unknown text, a black icon, an empty
        // power name, "-" as the value, no bonus and no arrow.
        _currentLevel = TechDataManager.Instance.GetCurrentLevel(tierIndex, techType);
        // Level 20 shows the Maxed text, while the background and arrow checks below compare
        // against maxTechLevel instead.
        if (_currentLevel == 20)
        {
            levelLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Maxed).GetStringDataByIndex(GameManager.language);
        }
        else if (_currentLevel > 0)
        {
            levelLabel.text = string.Format("LV {0}", _currentLevel);
        }
        else
        {
            levelLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.Unknown).GetStringDataByIndex(GameManager.language);
        }

        // Only at max level is a background shown, the one whose index equals the tech type's enum
        // value; in every other case all backgrounds are hidden.
        for (int i = 0; i < backgrounds.Length; i++)
        {
            if (_currentLevel == TechDataManager.Instance.maxTechLevel)
            {
                if (i == (int)techType)
                {
                    backgrounds[i].SetActive(true);
                }
                else
                {
                    backgrounds[i].SetActive(false);
                }
            }
            else
            {
                backgrounds[i].SetActive(false);
            }
        }

        icon.sprite = TechDataManager.Instance.GetIcon(tierIndex, techType);
        if (_currentLevel > 0)
        {
            icon.color = Color.white;
        }
        else
        {
            icon.color = Color.black;
        }


        if (_currentLevel > 0)
        {
            // A type other than LIFE, BOOM or PLASMA leaves powerLabel with whatever text it had
            // before.
            switch (techType)
            {
                case TechType.LIFE:
                    powerLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.TechHeal).GetStringDataByIndex(GameManager.language);
                    break;
                case TechType.BOOM:
                    powerLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.TechBoom).GetStringDataByIndex(GameManager.language);
                    break;
                case TechType.PLASMA:
                    powerLabel.text = Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.TechPlasma).GetStringDataByIndex(GameManager.language);
                    break;
            }
        }
        else
        {
            powerLabel.text = string.Empty;
        }

        if (_currentLevel > 0)
        {
            powerValueLabel.text = TechDataManager.Instance.GetRawPowerValue(tierIndex, techType, _currentLevel).ToString();
        }
        else
        {
            powerValueLabel.text = "-";
        }

        if (_currentLevel > 0)
        {
            // The bonus is rounded up, so 2.1 displays as "+3".
            bonusPowerValueLabel.text = string.Format("+{0}", Mathf.CeilToInt(TechDataManager.Instance.GetTechBonusPower(techType, tierIndex, _currentLevel)));
            bonusPowerValueLabel.gameObject.SetActive(true);
        }
        else
        {
            bonusPowerValueLabel.gameObject.SetActive(false);
        }

        // This checks the label text, which at level 0 still holds whatever an earlier call wrote.
        if (bonusPowerValueLabel.text == "+0")
        {
            bonusPowerValueLabel.gameObject.SetActive(false);
        }

        if (tierIndex == TechDataManager.Instance.GetSelectedTechTier(techType))
        {
            selected.SetActive(true);
        }
        else
        {
            selected.SetActive(false);
        }


        // Cached so canLevelUp, and anything reading loot0 and loot1, uses this tier's
        // requirements.
        _loot0 = TechDataManager.Instance.GetLootRequired(tierIndex, techType, 0);
        _loot1 = TechDataManager.Instance.GetLootRequired(tierIndex, techType, 1);

        // The arrow is hidden at max level and at level 0; otherwise it follows canLevelUp.
        if (_currentLevel == TechDataManager.Instance.maxTechLevel || _currentLevel == 0)
        {
            levelUpArrow.SetActive(false);
        }
        else
        {
            if (canLevelUp)
            {
                levelUpArrow.SetActive(true);
            }
            else
            {
                levelUpArrow.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Costs are for the next level, current plus one. It needs enough gold and enough loot0; loot1
    /// is checked only when it is not Loot.None. The result is meaningful only after
    /// InitializeTechBlock has filled the cached fields.
    /// </summary>
    public bool canLevelUp
    {
        get
        {
            bool _canLevelUp = false;
            if (PlayerDataManager.Instance.GetPlayerGold() >= TechDataManager.Instance.GetHexCost(tierIndex, techType, _currentLevel + 1) &&
            LootDataManager.Instance.GetLootQuantity(_loot0) >= TechDataManager.Instance.GetLootCost(tierIndex, techType, _currentLevel + 1, 0))
            {
                if (_loot1 == Loot.None || (_loot1 != Loot.None && LootDataManager.Instance.GetLootQuantity(_loot1) >= TechDataManager.Instance.GetLootCost(tierIndex, techType, _currentLevel + 1, 1)))
                {
                    _canLevelUp = true;
                }
            }
            return _canLevelUp;
        }
    }

    /// <summary>
    /// A locked tech, level 0, does not open the inspector.
    /// </summary>
    public void InspectTech()
    {
        if (_currentLevel > 0)
        {
            TechInspectorManager.Instance.InitializeTechInspector(this);
        }
    }


}
