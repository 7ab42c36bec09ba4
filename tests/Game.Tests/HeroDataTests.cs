using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Heroes of every card pool have their data: a drawn epic hero card can be bought.</summary>
public class HeroDataTests : GameTest
{
    [Fact]
    public void DailyEpicHeroCardBoughtForAHeroOutsideTheStartingSix()
    {
        Boot();
        Wait(0.5f);
        PlayerDataManager player = PlayerDataManager.Instance;
        player.SavePlayerProgress(GameSettings.dailyRewardsCheckAtProgress, false);
        player.SetDailyCards(new List<string> { "Buddy", "Hurg", "Steambot" }, DailyShopType.Hero);
        player.SaveDailyShopEvent(DateTime.Now, DailyShopType.Hero);
        player.SavePlayerGold(GameSettings.epicCardCostList[0], true);
        UnityEngine.Object.FindObjectOfType<Preloader>().PlayAsGuest();
        for (int i = 0; i < 300 && SceneManager.GetActiveScene().name != "Menu"; i++) Engine.Step(Frame);
        Wait(1.2f);

        GameObject.Find("DailyHeroCard2").GetComponent<Purchasable>().TryToBuy();
        PurchaseMenuManager.Instance.Purchase();
        Wait(0.3f);

        Assert.Equal(1, CharacterDataManager.Instance.GetCharacterQuantity("Steambot"));
        Assert.Equal(0, player.GetPlayerGold());
    }
}
