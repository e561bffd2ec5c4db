/*
 * Walks the menu scene through its pages by tapping named methods and waiting fixed times, then
 * checks saved PlayerPrefs values, static selections, shown objects, texts and audio. The first
 * test pins the start-up values: cash 888888888, 15 unlocked levels and 0 stunts. Other tests
 * overwrite PlayerPrefs keys before tapping, to set up locked levels, owned bikes or cash.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What the menu scene does.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void StartUpWritesDefaultsAndShowsOnlyTheMenu()
    {
        Assert.Equal(888888888, Upgradepage.CheckCash());
        Assert.Equal(15, PlayerPrefs.GetInt(Upgradepage.Totallevelsunlocked));
        Assert.Equal(0, RBike.Totalstunts);
        Assert.True(Get<AudioSource>("Menumusic/Menumusic").isPlaying && !Get<AudioSource>("Menumusic/Menumusic").mute);
        Assert.True(Get<AudioSource>("Selectionmusic").mute);
        Assert.False(Shown("Loadingset"));
        foreach (var page in new[] { "Missionselectionpage", "Upgradepage", "Storepage", "Settingspage" }) Assert.False(Shown(page));
        Assert.True(Shown("Menupage"));
    }

    [Fact]
    public void ChallengesPageOpensWithOneLockOrUnlockPerSlotAndGoesBack()
    {
        PlayerPrefs.SetInt(Upgradepage.Totallevelsunlocked, 4);
        // The challenges page appears between 0.4 s and 0.6 s after the tap. The menu stays shown
        // with it until sometime before 1.1 s.
        Run("tap Menupage ShowChallengespage", "wait 0.4");
        Assert.False(Shown("Missionselectionpage"));
        Run("wait 0.2");
        Assert.True(Shown("Missionselectionpage") && Shown("Menupage"));
        Assert.Equal("Levelsbg", Get<Image>("Background").sprite.name);
        Assert.Equal(1f, Get<Image>("Background").color.a);
        // With 4 levels unlocked, slot 4 shows its unlock and slot 5 its lock, and the scrollbar
        // sits at 0.25.
        Assert.True(Shown("Unlock4") && !Shown("Lock4") && Shown("Lock5") && !Shown("Unlock5"));
        Assert.Equal(0.25f, Get<Scrollbar>("_scrollrectref").value);
        Assert.False(Get<AudioSource>("Selectionmusic").mute);
        Run("wait 0.5");
        Assert.False(Shown("Menupage"));
        Run("tap Missionselectionpage ShowMenunow", "wait 1.1");
        Assert.True(Shown("Menupage") && !Shown("Missionselectionpage"));
    }

    [Fact]
    public void PickingAnOpenChallengeSetsTheLevelAndOpensTheBikePage()
    {
        // The tapped slot is 6, but the stored level is 7, one higher, and the scene to load is
        // IngameMain2.
        Run("tap Missionselectionpage Challengeclicked 6", "wait 0.6");
        Assert.Equal(7, Missionselectionpage.Levelselectedbyuser);
        Assert.Equal("IngameMain2", Missionselectionpage.Leveltoload);
        Assert.True(Shown("Upgradepage"));
    }

    [Fact]
    public void LockedChallengeAsksTheStoreWhichAnswersUnpaid()
    {
        PlayerPrefs.SetInt(Upgradepage.Totallevelsunlocked, 3);
        // With 3 levels unlocked, slot 5 is locked. Both the click and Loadinappnow print "item 2
        // not paid", so splitting the output on that text gives 3 parts, that is 2 hits. The level
        // and the unlock count stay at 3.
        var printed = Printed("tap Missionselectionpage Challengeclicked 5", "tap Missionselectionpage Loadinappnow", "wait 0.6");
        Assert.Equal(2, printed.Split("item 2 not paid").Length - 1);
        Assert.Equal(3, Missionselectionpage.Levelselectedbyuser);
        Assert.Equal(3, PlayerPrefs.GetInt(Upgradepage.Totallevelsunlocked));
        Assert.False(Shown("Upgradepage"));
    }

    [Fact]
    public void BikePageShowsTheChosenBike()
    {
        // The string holds one flag per bike, and here only the first is owned. Moving to bike 2
        // therefore shows its price 5000, its stats 140/25/14 and the buy button.
        PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "10000000000000000000");
        Run("tap Menupage ShowUpgradenow", "wait 0.6", "tap Upgradepage Nextbuttonclicked", "wait 0.2");
        Assert.Equal("5000", TextOf("_Pricetext"));
        Assert.True(Shown("Buytbutton") && !Shown("Playbutton"));
        Assert.Equal(new[] { "140", "25", "14" }, new[] { TextOf("Assignpower"), TextOf("Assigndamage"), TextOf("Assignbullets") });
        Assert.True(Shown("Model2") && !Shown("Model1"));
        Assert.Equal(1f, Get<Image>("Previousbutton").color.a);
        // The bike name changes only after a further 0.1 s.
        Assert.NotEqual("Bike 2", TextOf("Bikenametext"));
        Run("wait 0.1");
        Assert.Equal("Bike 2", TextOf("Bikenametext"));
        Assert.Equal("Helmet2", Get<SkinnedMeshRenderer>("Allhelmetrender").material.mainTexture.name);
        Run("tap Upgradepage Prevbuttonclicked");
        Assert.Equal("AVAILABLE", TextOf("_Pricetext"));
        // The previous button's alpha is 1 on bike 2 and 0.5 back on bike 1.
        Assert.Equal(0.5f, Get<Image>("Previousbutton").color.a);
        Run("tap Upgradepage ShowMenunow", "wait 1.1");
        Assert.True(Shown("Menupage") && !Shown("Upgradepage"));
    }

    [Fact]
    public void BuyingABikeWithCashUnlocksItAndDeductsItsPrice()
    {
        PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "10000000000000000000");
        PlayerPrefs.SetInt(Upgradepage.Totalcash, 12000);
        // 12000 minus the 5000 price leaves 7000, and the second flag turns to 1.
        Run("tap Menupage ShowUpgradenow", "wait 0.6", "tap Upgradepage Nextbuttonclicked", "tap Upgradepage Purchasegunnow");
        Assert.Equal("11000000000000000000", PlayerPrefs.GetString(Upgradepage.Bikesunlocked));
        Assert.Equal(7000, Upgradepage.CheckCash());
        Assert.True(Shown("Playbutton") && !Shown("Buytbutton"));
        Assert.Equal("7000", TextOf("Availablecahtext"));
    }

    [Fact]
    public void StoreOpensFromTheBikePageWithTheCashAndGoesBack()
    {
        Run("tap Menupage ShowUpgradenow", "wait 0.6", "tap Upgradepage ShowStorenow", "wait 0.6");
        Assert.True(Shown("Storepage"));
        Assert.Equal("888888888", TextOf("Availablecashtext"));
        Run("tap Storepage Showupgradenow", "wait 1.1");
        Assert.True(Shown("Upgradepage") && !Shown("Storepage"));
    }

    [Fact]
    public void SettingsSwitchTheSound()
    {
        Run("tap Menupage ShowSettingsnow", "wait 0.1", "tap Settingspage Soundofffunc");
        // Turning sound off sets the listener volume to 0 and shows Soundon, which turns it back
        // on.
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Shown("Soundon") && !Shown("Soundoff"));
        Run("tap Settingspage Soundonfunc");
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Shown("Soundoff") && !Shown("Soundon"));
    }

    [Fact]
    public void AchievementsAndLeaderboardReachTheGamesServices()
    {
        var printed = Printed("tap Menupage Showachievements", "tap Menupage Showleaderboard");
        Assert.Contains("achievements", printed);
        Assert.Contains("leaderboards", printed);
    }

    [Fact]
    public void PurchaseButtonsHideOnceTheirContentIsOwned()
    {
        Assert.False(Shown("Noads"));
        // With 14 of the first 15 flags set, Unlockallbikes stays shown. Setting the fifteenth
        // hides it, while Unlockallbutton stays.
        PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "11111111111111000000");
        PlayerPrefs.SetInt(Upgradepage.Totallevelsunlocked, 9);
        Run("tap Menupage ShowUpgradenow", "wait 0.6");
        Assert.True(Shown("Unlockallbikes") && Shown("Unlockallbutton"));
        PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "11111111111111100000");
        Run("tap Upgradepage ShowMenunow", "wait 1.1", "tap Menupage ShowUpgradenow", "wait 0.6");
        Assert.True(!Shown("Unlockallbikes") && Shown("Unlockallbutton"));
    }

    [Fact]
    public void PlayShowsLoadingAndLoadsTheChosenRace()
    {
        Run("tap Missionselectionpage Challengeclicked 12", "tap Upgradepage Playbuttonclicked");
        Assert.True(Shown("Loadingset"));
        Run("wait 0.1");
        // The scene is still Menu at 0.1 s and IngameMain3, for slot 12, by 0.2 s.
        Assert.Equal("Menu", Host.SceneName);
        Run("wait 0.1");
        Assert.Equal("IngameMain3", Host.SceneName);
    }
}
