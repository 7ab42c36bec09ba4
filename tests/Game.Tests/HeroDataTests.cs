using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Heroes of every card pool have their data: a drawn epic hero card can be bought.</summary>
public class HeroDataTests : GameTest
{
    [Fact]
    public void DailyEpicHeroCardBoughtForAHeroOutsideTheStartingSix()
    {
        EnterMenu(() =>
        {
            PlayerDataManager.Instance.SetDailyCards(new List<string> { "Buddy", "Hurg", "Steambot" }, DailyShopType.Hero);
            PlayerDataManager.Instance.SaveDailyShopEvent(DateTime.Now, DailyShopType.Hero);
            PlayerDataManager.Instance.SavePlayerGold(GameSettings.epicCardCostList[0], true);
        });
        PlayerDataManager player = PlayerDataManager.Instance;

        GameObject.Find("DailyHeroCard2").GetComponent<Purchasable>().TryToBuy();
        PurchaseMenuManager.Instance.Purchase();
        Wait(0.3f);

        Assert.Equal(1, CharacterDataManager.Instance.GetCharacterQuantity("Steambot"));
        Assert.Equal(0, player.GetPlayerGold());
    }
}
