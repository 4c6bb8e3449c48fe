/*
 * Opens the menu from wiped PlayerPrefs, sometimes with saved progress, and checks money, upgrade
 * bars and prices, bridge sprites, medals and panels after taps on the menu, cheat and no-money
 * windows. The last fact drives the static EventManager without loading a scene.
 */
using UnityEngine;
using Xunit;
using static Player;

public class MenuTests
{
    [Fact]
    public void M1_FreshInstallOpensWithBridgeZeroChosen()
    {
        Menu();
        Assert.Equal("0", Text("MoneyText"));
        Assert.Equal(new[] { "Chosen", "CantBuy", "CantBuy" }, new[] { Sprite("Bridge0"), Sprite("Bridge1"), Sprite("Bridge2") });
        Assert.Equal(0f, Fill("Bar0"));
        Assert.Equal("150", Text("CostText0"));
        Assert.False(Active("BridgeMedal0"));
        Assert.False(Active("LoadingWindow"));
    }

    [Fact]
    public void M1_SavedProgressFillsShopMapAndMedals()
    {
        Menu(() =>
        {
            PlayerPrefs.SetInt("money", 550);
            PlayerPrefs.SetInt("upgradeid=0", 3);
            PlayerPrefs.SetInt("upgradeid=1", 8);
            PlayerPrefs.SetInt("FirstRun", 1);
            PlayerPrefs.SetInt("BridgeBoughtid=0", 1);
            PlayerPrefs.SetInt("BridgeIndex", 0);
            int[][] medals = { new[] { 3, 2, 3 }, new[] { 1, 0, 4 } };
            for (int b = 0; b < 2; b++)
                for (int m = 0; m < 3; m++) PlayerPrefs.SetInt("Medal_Bridgeid=" + b + "Missionid=" + m, medals[b][m]);
        });
        Assert.Equal("550", Text("MoneyText"));
        // Level 3 expects 3/8 = 0.375 and a price of 300; with 150 at level 0 and 200 at level 1
        // in other facts, the expectations fit 150 + 50 × level and level / 8.
        Assert.Equal(0.375f, Fill("Bar0"));
        Assert.Equal("300", Text("CostText0"));
        Assert.Equal(1f, Fill("Bar1"));
        Assert.False(Active("BuyUpgrade1") || Active("CostIcon1"));
        // 550 covers bridge 1, which costs 500 in the buying facts, but not bridge 2.
        Assert.Equal(new[] { "CanBuy", "CantBuy" }, new[] { Sprite("Bridge1"), Sprite("Bridge2") });
        // Bridge 0's medals 3, 2, 3 show as Medal2, the lowest, and bridge 1's unearned mission
        // (0) hides its medal.
        Assert.Equal("Medal2", Sprite("BridgeMedal0"));
        Assert.False(Active("BridgeMedal1"));
    }

    [Fact]
    public void M2_UpgradeIsBoughtWithMoney()
    {
        Menu();
        // An upgrade at level 0 costs 150, leaving 850 of 1000.
        Does("tap CheatPanel AddMoney 1000", "tap Menu BTN_TryToBuyUpgrade 1");
        Assert.Equal("850", Text("MoneyText"));
        Assert.Equal(1, PlayerPrefs.GetInt("upgradeid=1"));
        Assert.Equal("200", Text("CostText1"));
        Assert.Equal(0.125f, Fill("Bar1"));
    }

    [Fact]
    public void M2_M3_WithoutMoneyTheNoMoneyWindowOpensAndNothingIsBought()
    {
        Menu();
        Does("tap Menu BTN_TryToBuyUpgrade 0");
        Assert.True(Active("NoMoneyPanel"));
        Does("tap NoMoneyWindow CloseWindow", "tap Menu BTN_TryToBuyBridge 1");
        Assert.True(Active("NoMoneyPanel"));
        // HasKey shows that neither refused purchase wrote a pref, not even a zero.
        Assert.False(PlayerPrefs.HasKey("upgradeid=0") || PlayerPrefs.HasKey("BridgeBoughtid=1"));
        Assert.Equal("0", Text("MoneyText"));
    }

    [Fact]
    public void M3_LockedBridgeIsBoughtThenAnOwnedOneIsChosen()
    {
        Menu();
        // Buying bridge 1 costs 500 and opens the map.
        Does("tap CheatPanel AddMoney 1000", "tap Menu BTN_TryToBuyBridge 1");
        Assert.Equal("500", Text("MoneyText"));
        Assert.Equal("Available", Sprite("Bridge1"));
        Assert.True(Active("MapPanel"));
        // A second tap on the owned bridge costs nothing; it chooses the bridge, returns bridge 0
        // to Available and opens its level panel.
        Does("tap Menu BTN_TryToBuyBridge 1");
        Assert.Equal("500", Text("MoneyText"));
        Assert.Equal(new[] { "Available", "Chosen" }, new[] { Sprite("Bridge0"), Sprite("Bridge1") });
        Assert.True(Active("LevelPanel1"));
        Assert.False(Active("MapPanel") || Active("LevelPanel0"));
    }

    [Fact]
    public void M4_LevelSelectLoadsTheChosenMission()
    {
        Menu();
        Does("tap Menu BTN_ToTheLevelSelect");
        Assert.True(Active("LevelPanel0"));
        Assert.False(Active("MoneyPanel"));
        // One frame is enough here: the selection records a scene load, which runs at the end of
        // that frame.
        Does("tap Menu BTN_SelectLevel 2", "frames 1");
        Assert.Equal(2, PlayerPrefs.GetInt("MissionIndex"));
        Assert.Same(Find("Bridge0Mission2").GetComponent<Mission>(), MissionManager.Instance.CurrentMission);
    }

    [Fact]
    public void M5_RewardsAddMoney()
    {
        Menu();
        // The standard reward is 200; 300 more makes 500.
        Does("tap Menu GiveStandartReward");
        Assert.Equal("200", Text("MoneyText"));
        Does("tap Menu AddMoneyReward 300");
        Assert.Equal(500, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void M6_NoMoneyWindowOpensWithItsPriceAndCloses()
    {
        Menu();
        Does("tap NoMoneyWindow OpenWindow 100");
        Assert.True(Active("NoMoneyPanel"));
        Assert.Equal(100, NoMoneyWindow.Instance.priceValue);
        Assert.True(Find("NoMoneyWindow").GetComponent<Animation>().isPlaying);
        Does("tap NoMoneyWindow AfterWatchADS");
        Assert.False(Active("NoMoneyPanel"));
    }

    [Fact]
    public void M7_CheatsAddMoneyAndClearPrefs()
    {
        Menu();
        // 700 less the 500 for bridge 1 leaves 200.
        Does("tap CheatPanel AddMoney 700", "tap Menu BTN_TryToBuyBridge 1");
        Assert.Equal("200", Text("MoneyText"));
        // After ClearPrefs and two frames the money and bridge 1 are back to fresh values, yet
        // FirstRun exists.
        Does("tap CheatPanel ClearPrefs", "frames 2");
        Assert.Equal("0", Text("MoneyText"));
        Assert.Equal("CantBuy", Sprite("Bridge1"));
        Assert.True(PlayerPrefs.HasKey("FirstRun"));
    }

    [Fact]
    public void G11_G13_MusicAndSpawnedPrefab()
    {
        Menu();
        Assert.True(Active("Music0") ^ Active("Music1"));
        Assert.True(Active("Prefab(Clone)"));
    }

    [Fact]
    public void G14_EventBusRunsTheListenersOfAName()
    {
        int heard = 0;
        UnityEngine.Events.UnityAction listener = () => heard++;
        EventManager.AddEventListener(EventNames.BUY, listener);
        EventManager.TriggerEvent(EventNames.BUY);
        EventManager.TriggerEvent(EventNames.NO_MONEY);
        EventManager.RemoveEventListener(EventNames.BUY, listener);
        EventManager.TriggerEvent(EventNames.BUY);
        // Only the BUY trigger made before removal reached the listener; NO_MONEY and the later
        // BUY did not.
        Assert.Equal(1, heard);
    }
}
