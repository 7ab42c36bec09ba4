/*
 * Looks up loot visuals and names. Icons come from a sprite atlas by name, and display names come
 * from LootDB rows in the current GameManager.language.
 */
using System;
using UnityEngine;
using UnityEngine.U2D;
using Google2u;

public class LootDataUtility : MonoBehaviour
{
    private static LootDataUtility _instance;
    public static LootDataUtility Instance { get { return _instance; } }

    [SerializeField] private SpriteAtlas lootAtlas;

    private void Awake()
    {
        #region Singleton
        if (_instance == null)
        {
            _instance = this;
        }

        if (_instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        #endregion
    }

    public Sprite GetIcon(Loot lootType)
    {
        // The atlas sprite must be named exactly like the Loot member, for example "HexCoin".
        return lootAtlas.GetSprite(lootType.ToString());
    }

    //------ SHORTCUT ------
    public Sprite GetCoinIcon()
    {
        return lootAtlas.GetSprite("HexCoin");
    }

    public Sprite GetCrystalIcon()
    {
        return lootAtlas.GetSprite("HexCrystal");
    }

    public Sprite GetContainerIcon()
    {
        return lootAtlas.GetSprite("Container");
    }

    public Sprite GetMedalIcon()
    {
        return lootAtlas.GetSprite("Medal");
    }
    //----------------------

    public LootDB.rowIds GetLootName(Loot lootType)
    {
        // The cast keeps the numeric value, so it relies on Loot and LootDB.rowIds sharing values:
        // Loot value 3 maps to row id 3.
        return ((LootDB.rowIds)lootType);
    }

    public string GetLootDisplayName(Loot lootType)
    {
        int loot = (int)lootType;
        return LootDB.Instance.GetRow((LootDB.rowIds)loot).GetStringDataByIndex(GameManager.language);
    }

    //DEBUG QUANTITY
    #region
    public static int totalDatabaseLoot
    {
        get
        {
            // Counts every name declared in Loot, including None.
            return Enum.GetNames(typeof(Loot)).Length;
        }
    }
    #endregion
}
