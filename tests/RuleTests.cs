/*
 * Tests of the game's rules, driven through the shared helpers of GameTest: each test sets saved
 * values in PlayerPrefs, scripts taps, touches, waits and scene loads through Run, then checks
 * statics, saved values and which objects are shown. Each test starts from the state that
 * GameTest's setup gives it, so one test's saved values do not carry into the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the scenes rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void RewardFallsByAHundredAFailureDownToHalf()
    {
        Race();
        // Twelve failures would take a 2000 reward down to 800 at a hundred each, so expecting
        // 1000 shows the fall stops at half, while the fixed score stays at 2000.
        for (int i = 0; i < 12; i++) GameController.NotifyLevelFail();
        Assert.Equal(1000, GameController.levelscores[2]);
        Assert.Equal(2000, GameController.fixedscores[2]);
    }

    [Fact]
    public void OnlyFinishingTheHighestLevelUnlocksTheNextAndOnlyOnce()
    {
        Race();
        // Finishing twice checks that only one unlock and one 2000 cash reward are given.
        Run("touch BikeCollisionBody Finish", "touch BikeCollisionBody Finish");
        // A failure after finishing must not bring up the resume page.
        GameController.NotifyLevelFail();
        Assert.Equal(15, PlayerPrefs.GetInt(Upgradepage.Totallevelsunlocked));
        Assert.Equal(888888888 + 2000, Upgradepage.CheckCash());
        Assert.False(Shown("ResumePage"));
    }

    [Theory]
    [InlineData(2, 0f)]
    [InlineData(3, 0.25f)]
    [InlineData(5, 0.5f)]
    [InlineData(7, 0.75f)]
    [InlineData(9, 1f)]
    public void ScrollbarStepsWithTheUnlockedCount(int unlocked, float value)
    {
        // Each data row pairs an unlocked count with the scrollbar value after the page opens: 2
        // gives 0, and each further two levels adds 0.25, up to 1 at 9.
        PlayerPrefs.SetInt(Upgradepage.Totallevelsunlocked, unlocked);
        Run("tap Menupage ShowChallengespage", "wait 0.6");
        Assert.Equal(value, Get<Scrollbar>("_scrollrectref").value);
    }

    [Fact]
    public void BikeIndexStopsAtBothEndsWithTheArrowDimmed()
    {
        // Tapping back at index 0 must leave the index at 0.
        Run("tap Menupage ShowUpgradenow", "wait 0.6", "tap Upgradepage Prevbuttonclicked");
        Assert.Equal(0, Upgradepage.Bikeindexvalue);
        // Twenty taps would pass the end, so the index must stop at 19, which shows Model20, one
        // above the index.
        for (int i = 0; i < 20; i++) Run("tap Upgradepage Nextbuttonclicked");
        Assert.Equal(19, Upgradepage.Bikeindexvalue);
        Assert.Equal(0.5f, Get<Image>("Nextbutton").color.a);
        Assert.Equal(1f, Get<Image>("Previousbutton").color.a);
        Assert.True(Shown("Model20") && !Shown("Model19"));
    }

    [Fact]
    public void CashTooShortLeavesTheBikeLockedAndAsksTheStore()
    {
        // Only the first bike is unlocked and the cash is 4999, so buying the bike at index 1
        // fails and nothing saved changes.
        PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "10000000000000000000");
        PlayerPrefs.SetInt(Upgradepage.Totalcash, 4999);
        Run("tap Menupage ShowUpgradenow", "wait 0.6", "tap Upgradepage Nextbuttonclicked");
        Assert.Contains("item 1 not paid", Printed("tap Upgradepage Purchasegunnow"));
        Assert.Equal("10000000000000000000", PlayerPrefs.GetString(Upgradepage.Bikesunlocked));
        Assert.Equal(4999, Upgradepage.CheckCash());
    }

    [Theory]
    [InlineData(14, 9, "")]
    [InlineData(15, 9, "unlockallbikes Noads")]
    [InlineData(14, 10, "unlockallchallenges Noads")]
    [InlineData(15, 10, "unlockallbikes unlockallchallenges Unlockall Noads")]
    public void UnlockButtonsHideAtTheirThresholds(int bikes, int levels, string hidden)
    {
        // The bike string holds the given count of ones padded with five zeros, so 15 ones mark
        // fifteen bikes unlocked.
        PlayerPrefs.SetString(Upgradepage.Bikesunlocked, new string('1', bikes) + "00000");
        PlayerPrefs.SetInt(Upgradepage.Totallevelsunlocked, levels);
        foreach (Checkunlockbutton.Buttonstats status in System.Enum.GetValues(typeof(Checkunlockbutton.Buttonstats)))
        {
            var button = new GameObject("button");
            // The object stays inactive while the component is added, so the status is set before
            // Unity runs its Awake and OnEnable.
            button.SetActive(false);
            button.AddComponent<Checkunlockbutton>()._Currentbuttonstatus = status;
            button.SetActive(true);
            // Contains is case-sensitive, so "Unlockall" matches only its own entry, not
            // "unlockallbikes".
            Assert.Equal(hidden.Contains(status.ToString()), !button.activeSelf);
        }
    }

    [Fact]
    public void StartUpKeepsSavedValues()
    {
        PlayerPrefs.SetInt(Upgradepage.Totalcash, 5);
        PlayerPrefs.SetString(Upgradepage.Bikesunlocked, "1");
        Run("scene Menu");
        Assert.Equal(5, Upgradepage.CheckCash());
        Assert.Equal("1", PlayerPrefs.GetString(Upgradepage.Bikesunlocked));
        // The level count reads 15 after start-up even though only cash and bikes were set here.
        Assert.Equal(15, PlayerPrefs.GetInt(Upgradepage.Totallevelsunlocked));
    }

    [Fact]
    public void GuideStepsPlaceThePictureAndTheArrow()
    {
        Run("scene Editor", "wait 1.1", "set Tutorialhelp.Helpcount 3", "tap Tutorialhelp Nexthelp");
        // Step 3 hides the arrow and puts the picture at the origin.
        Assert.False(Shown("Arrow"));
        Assert.Equal(Vector3.zero, Find("Help_images").transform.localPosition);
        Run("set Tutorialhelp.Helpcount 6", "tap Tutorialhelp Nexthelp", "wait 0.6");
        Assert.Equal("Help5", Get<Image>("Help_images").sprite.name);
        Assert.Equal(Vector3.zero, Find("Help_images").transform.localPosition);
        // Past the last step the holder, picture and arrow are all hidden.
        Run("set Tutorialhelp.Helpcount 7", "tap Tutorialhelp Nexthelp");
        Assert.False(Shown("HelpHolder") || Shown("Help_images") || Shown("Arrow"));
    }

    [Fact]
    public void SourceTwoPlaysOnlyClipsItHas()
    {
        var sound = SoundManager.obj;
        // Index 8 plays nothing, while index 7 plays the clip named Sound2_8.
        sound.PlaySource2Clip(8, 0);
        Assert.False(sound.IsSource2Playing());
        sound.PlaySource2Clip(7, 0);
        Assert.Equal("Sound2_8", sound.SOURCE2.clip.name);
    }

    [Fact]
    public void BombsHeedOnlyWheelsAndOtherTriggersOnlyTheBody()
    {
        Race();
        // A bomb touched by the body and a save point touched by a wheel are both ignored, so no
        // failure shows and the save point stays at one.
        Run("touch BikeCollisionBody Bomb", "touch coll_front_wheel SavePoint1");
        Assert.False(Shown("ResumePage"));
        Assert.Equal(Vector3.one, GameController.savepoint);
    }

    [Fact]
    public void LevelFailWithNoRaceThrows()
    {
        // With no race started, a level failure throws instead of being ignored.
        Assert.Throws<System.NullReferenceException>(() => GameController.NotifyLevelFail());
    }

    [Fact]
    public void BackFromTheBikePageReturnsToTheChallengesAndSoDoesHome()
    {
        Run("tap Missionselectionpage Challengeclicked 1", "wait 1.1", "tap Upgradepage Backbuttonclicked", "wait 1.1");
        Assert.True(Shown("Missionselectionpage") && !Shown("Upgradepage"));
        // Going home from a race must also land on the challenge page.
        Run("tap Missionselectionpage Challengeclicked 1", "tap Upgradepage Playbuttonclicked", "wait 0.5", "tap GameController GoHome", "wait 0.7");
        Assert.True(Shown("Missionselectionpage"));
    }
}
