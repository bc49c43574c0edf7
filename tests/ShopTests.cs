/*
 * Covers the coin and hint economy, purchases and the rating switch, with PlayerPrefs as the saved
 * state each test reads back. Coins live under Counts and are mirrored in the Gold/Count label;
 * hint pages, level access and the rating are kept as per-key flags that the tests set or expect
 * at 6. Purchases succeed only while UnityPurchasing.paying is true, so tests that buy set it
 * inside try and clear it in finally. The last test answers the rating-switch request from a local
 * server reached through HttpClient's default proxy.
 */
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Hints for coins, the coins panel, purchases, the banner and the rating switch.
public class ShopTests
{
    static string Text(string path)
    {
        return Game.Active(path).GetComponent<Text>().text;
    }

    [Fact]
    public void HintPagesCostFiveCoinsOnceAndShowTheirXmlRows()
    {
        // The hint rows depend on the culture, so the test fixes the UI culture before the level
        // loads.
        CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
        Game.Level(2);
        PlayerPrefs.SetInt("Counts", 7);
        // Opening hints on level 2 costs five coins: Counts goes from 7 to 2.
        Game.Click("Tips");
        Assert.Equal(2, PlayerPrefs.GetInt("Counts"));
        Assert.Equal("2", Text("Gold/Count"));
        Assert.Equal("用尺子量一量纸上的线。", Text("TipsRoot/TipsPanel/TipsText"));
        Assert.Equal("1/2", Text("TipsRoot/TipsPanel/PageText"));
        Assert.Equal("T0", Game.Active("TipsRoot/TipsPanel/TipsPic").GetComponent<Image>().sprite.name);
        // Page 1 has no Last button.
        Assert.Null(Game.Active("TipsRoot/TipsPanel/Last"));
        // Page 2 is not yet unlocked, so Next closes the hints and offers the level's hint
        // purchase instead.
        Game.Click("TipsRoot/TipsPanel/Next");
        Assert.Null(Game.Active("TipsRoot"));
        Assert.NotNull(Game.Active("ShopRoot/TipsShop/Panel/BuyLevelTips"));
        // The five coins are charged only once; reopening the hints leaves Counts at 2.
        Game.Click("Tips");
        Assert.Equal(2, PlayerPrefs.GetInt("Counts"));
        // Setting TipsG2 unlocks page 2, and on that last page Next is hidden.
        PlayerPrefs.SetInt("TipsG2", 6);
        Game.Click("TipsRoot/TipsPanel/Next");
        Assert.Equal("拿铅笔在纸上写下答案。", Text("TipsRoot/TipsPanel/TipsText"));
        Assert.Equal("2/2", Text("TipsRoot/TipsPanel/PageText"));
        Assert.Null(Game.Active("TipsRoot/TipsPanel/Next"));
        Game.Click("TipsRoot/TipsPanel/Last");
        Assert.Equal("1/2", Text("TipsRoot/TipsPanel/PageText"));
        Game.Click("TipsRoot/TipsPanel/Close");
        Assert.Null(Game.Active("TipsRoot"));
        Game.NoErrors();
    }

    [Fact]
    public void Level1HintsAskForARatingWhileTheSwitchIsOpen()
    {
        Game.Level(1);
        PJSwitch.switchOpen = true;
        // While the rating switch is open, level 1 shows a rating prompt in place of the hints.
        // UIDO.ToPJ then opens them and sets TipsG1.
        Game.Click("Tips");
        Assert.NotNull(Game.Active("PJTips(Clone)"));
        Assert.Null(Game.Active("TipsRoot"));
        UIDO.ToPJ();
        Game.Click("Tips");
        Assert.NotNull(Game.Active("TipsRoot/TipsPanel"));
        Assert.Equal(6, PlayerPrefs.GetInt("TipsG1"));
    }

    [Fact]
    public void Level6HintsWaitUntilLevels1To4AreDone()
    {
        Game.Level(6);
        PlayerPrefs.SetInt("TipsG6", 6);
        // Even with its hints unlocked, level 6 shows a notice until three evidences and Y2Paper
        // are saved.
        Game.Click("Tips");
        Assert.NotNull(Game.Active("Finish1_4(Clone)"));
        Assert.Null(Game.Active("TipsRoot"));
        foreach (string evidence in new[] { "Y1EvidenceMP3", "Y3DogDaliyPaper", "Y4DogNet" })
            GameSave.instance.SaveEvidences(evidence);
        PlayerPrefs.SetInt("Y2Paper", 6);
        Game.Click("Tips");
        Assert.NotNull(Game.Active("TipsRoot/TipsPanel"));
    }

    [Fact]
    public void CoinsPanelVideosAndRatingGiveCoins()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Game.Level(1);
        PJSwitch.switchOpen = true;
        Game.Click("Coins");
        Assert.Equal(Language.GetEachTipsText(), Text("ShopRoot/CreateGoldPanel/Explain/Text"));
        Assert.Equal(Language.PJToGetCoins(), Text("ShopRoot/CreateGoldPanel/PJ/Text"));
        // The first video grants 2 coins. The second grants 3 more and then hides itself, leaving
        // "?" in the Getting count.
        Game.Click("ShopRoot/CreateGoldPanel/Video");
        Assert.Equal(2, PlayerPrefs.GetInt("Counts"));
        Assert.Equal("2", Text("Gold/Count"));
        Game.Click("ShopRoot/CreateGoldPanel/Video2");
        Assert.Equal(5, PlayerPrefs.GetInt("Counts"));
        Assert.Null(Game.Active("ShopRoot/CreateGoldPanel/Video2"));
        Assert.Equal("?", Text("ShopRoot/CreateGoldPanel/Getting/Count"));
        // While the switch is open, rating grants 5 coins and sets HavePJ. After reopening, the
        // rating button no longer exists under the panel and the second video stays hidden.
        Game.Click("ShopRoot/CreateGoldPanel/PJ");
        Assert.Equal(10, PlayerPrefs.GetInt("Counts"));
        Assert.Equal(6, PlayerPrefs.GetInt("HavePJ"));
        Assert.Contains("market://details?id=finddog", Game.Log.ToString());
        Game.Click("ShopRoot/CreateGoldPanel/Panel/Close");
        Assert.Null(Game.Active("ShopRoot"));
        Game.Click("Coins");
        Assert.Null(Game.Active("ShopRoot/CreateGoldPanel/Video2"));
        Assert.Null(Game.Panel.Find("ShopRoot/CreateGoldPanel/PJ"));
        Game.NoErrors();
    }

    [Fact]
    public void RatingGivesNoCoinsWhileTheSwitchIsShut()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Game.Level(1);
        Game.Click("Coins");
        Assert.Equal(Language.PJToIfYouLike(), Text("ShopRoot/CreateGoldPanel/PJ/Text"));
        Assert.Null(Game.Active("ShopRoot/CreateGoldPanel/Video2"));
        // With the switch shut, rating still sets HavePJ but grants no coins.
        Game.Click("ShopRoot/CreateGoldPanel/PJ");
        Assert.Equal(0, PlayerPrefs.GetInt("Counts"));
        Assert.Equal(6, PlayerPrefs.GetInt("HavePJ"));
    }

    [Fact]
    public void UnpaidPurchaseHidesTheSpinnerAndUnlocksNothing()
    {
        Game.MenuScene();
        Assert.NotNull(Game.Active("SomeThings/ADS"));
        Menu.PlayGame(3);
        Engine.Run(0.2f);
        Game.Click("Tips");
        // UnityPurchasing.paying is left false, so the purchase is declined: the spinner is
        // hidden, TipsG3 stays 0 and no buy is recorded.
        Game.Click("ShopRoot/TipsShop/Panel/BuyLevelTips", 0.1f);
        Assert.Null(Game.Active("Rotating"));
        Assert.Equal(0, PlayerPrefs.GetInt("TipsG3"));
        Assert.Contains("PaymentDeclined", Game.Log.ToString());
        Assert.Empty(SaveBuy.instance.GetBuys());
    }

    [Fact]
    public void PaidPurchasesUnlockTipsCoinsAndLevels()
    {
        Game.MenuScene();
        Menu.PlayGame(3);
        Engine.Run(0.2f);
        UnityPurchasing.paying = true;
        try
        {
            // Buying one level's hints sets only that level's flag, so TipsG4 stays 0.
            PurchaseProcess.BuyLevelTips(3);
            Assert.Equal(6, PlayerPrefs.GetInt("TipsG3"));
            Assert.Equal(0, PlayerPrefs.GetInt("TipsG4"));
            PurchaseProcess.BuyAllTips();
            Assert.Equal(6, PlayerPrefs.GetInt("TipsG4"));
            PurchaseProcess.BuyGolds();
            Assert.Equal("20", Text("Gold/Count"));
            PurchaseProcess.BuyLevels(2);
            Assert.Equal(6, PlayerPrefs.GetInt("LevelOpen2"));
            // TipsG3 is listed twice, once for the single level and once within the all-tips
            // purchase, so repeats are kept. The coin and level purchases add no entry.
            Assert.Equal(new[] { "TipsG3", "TipsG1", "TipsG2", "TipsG3", "TipsG4", "TipsG5", "TipsG6" }, SaveBuy.instance.GetBuys());
        }
        finally
        {
            // Resetting here keeps later tests on declined payments even if an assertion throws.
            UnityPurchasing.paying = false;
        }
        Game.NoErrors();
    }

    [Fact]
    public void BannerIsRemovedForGoodWhenAdsAreBoughtInTheMenu()
    {
        Game.MenuScene();
        // Entering level 1 shows the banner; the ads purchase is then made back in the menu scene.
        Game.Click("Levels/L1", 0.2f);
        Assert.True(Advertisement.Banner.isShowing);
        SceneManager.LoadScene(0);
        Engine.Run(0.2f);
        UnityPurchasing.paying = true;
        try
        {
            Game.Click("SomeThings/ADS", 0.1f);
        }
        finally
        {
            UnityPurchasing.paying = false;
        }
        Assert.False(Advertisement.Banner.isShowing);
        // The ads purchase is recorded as ADS, and level 2 then starts without the banner.
        Assert.Contains("ADS", SaveBuy.instance.GetBuys());
        Game.Click("Levels/L2", 0.2f);
        Assert.False(Advertisement.Banner.isShowing);
        Game.NoErrors();
    }

    [Fact]
    public void RatingSwitchOpensOnlyOnState1AndComment1FromTheServer()
    {
        // Binding to port 0 picks a free port. The listener is stopped so that ConfigServer can
        // bind the same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        // Routing HttpClient through that port sends the game's request to the local server.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        // Each triple holds the server's state, its comment value and the expected switch (1 for
        // open). Only state 1 with comment 1 opens the switch.
        foreach (int[] answer in new[] { new[] { 1, 1, 1 }, new[] { 1, 0, 0 }, new[] { 0, 1, 0 } })
        {
            TcpListener server = ConfigServer.Start(port, answer[0], answer[1]);
            Game.MenuScene();
            // The switch is preset to the opposite of the expected value, so the assertion proves
            // the reply set it.
            PJSwitch.switchOpen = answer[2] == 0;
            SceneManager.LoadScene(0);
            Engine.Run(0.5f);
            server.Stop();
            Assert.Equal(answer[2] == 1, PJSwitch.switchOpen);
        }
        // With no server listening, the switch stays shut, no pj switch line is logged and the
        // rating address keeps its fixed value.
        Game.MenuScene();
        Assert.False(PJSwitch.switchOpen);
        Assert.DoesNotContain("pj switch", Game.Log.ToString());
        Assert.Equal("market://details?id=finddog", UIDO.pjAddress);
    }
}
