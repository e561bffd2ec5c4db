/*
 * Drives the race scene: bike spawn and countdown, camera views, single-player and multiplayer
 * save points, stars, bombs and dynamic obstacles, failing and finishing rewards, stunts counted
 * from turns, sound switches, coin storage and screenshots. Each test sets static fields or
 * PlayerPrefs, starts a race, runs commands, then checks texts, shown objects and static state of
 * the game classes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>What the race scene does.</summary>
public class RaceTests : GameTest
{
    [Fact]
    public void RaceSpawnsTheChosenBikeAndCountsDown()
    {
        // Three Next taps move from bike 1 to bike 4, so the spawned clone is Bike_4 and the
        // helmet texture is Helmet4.
        Run("tap Menupage ShowUpgradenow", "wait 0.6", "tap Upgradepage Nextbuttonclicked", "tap Upgradepage Nextbuttonclicked", "tap Upgradepage Nextbuttonclicked");
        Run("tap Upgradepage Playbuttonclicked", "wait 1.1");
        Assert.Equal("IngameMain", Host.SceneName);
        Assert.Equal("Bike_4(Clone)", RBike.obj.name);
        Assert.Equal(new Vector3(3, 1, 0), RBike.obj.transform.position);
        Assert.Equal("Helmet4", Get<SkinnedMeshRenderer>("Helmetrender").material.mainTexture.name);
        // The start text is empty at 1.1 s, reads 1 at 1.3 s and Go by 4.3 s. One second later the
        // pause is cleared and the text is hidden, even though IsGamePaused was set in between.
        Assert.Equal("", TextOf("StartText"));
        Assert.False(Shown("LoadingScreen"));
        Run("wait 0.2");
        Assert.Equal("1", TextOf("StartText"));
        Run("wait 3");
        Assert.Equal("Go", TextOf("StartText"));
        BikeUpgrade.IsGamePaused = true;
        Run("wait 1");
        Assert.False(BikeUpgrade.IsGamePaused || Shown("StartText"));
    }

    [Fact]
    public void CameraFollowsAndSwitchesTheLongView()
    {
        Race();
        var camera = Get<Camfollow>("Camera");
        Assert.Equal(RBike.obj.transform, camera.player);
        Assert.Equal(5, camera.Camspeed);
        // Pressing L switches to the long view at height 6. Touching Normalview and Longview
        // switches it back and forth.
        Run("key L", "wait 1");
        Assert.True(Camfollow.Islongview);
        Assert.Equal(6, camera.height);
        Run("touch BikeCollisionBody Normalview");
        Assert.False(Camfollow.Islongview);
        Run("touch BikeCollisionBody Longview");
        Assert.True(Camfollow.Islongview);
    }

    [Fact]
    public void SavePointIsStoredAndResumingRestartsThere()
    {
        Race();
        Run("touch BikeCollisionBody SavePoint2");
        // SavePoint2 stores x 200, and the effect plays 3 units below that point.
        Assert.Equal(new Vector3(200, 0, 0), GameController.savepoint);
        Assert.True(Get<ParticleSystem>("savePointEffect").isPlaying);
        Assert.Equal(new Vector3(200, -3, 0), Find("savePointEffect").transform.position);
        Assert.Equal("Sound2_7", Get<AudioSource>("SOURCE2").clip.name);
        // After a bomb and Resume, the bike restarts at the stored point, and the camera speed is
        // 25 instead of the 5 it had at spawn.
        Run("touch coll_front_wheel Bomb", "tap ResumePage Resume", "wait 0.1");
        Assert.Equal(new Vector3(200, 0, 0), RBike.obj.transform.position);
        Assert.Equal(25, Get<Camfollow>("Camera").Camspeed);
    }

    [Fact]
    public void MultiplayerSavePointsAreThePlayersAndTheOpponentsOwn()
    {
        Menupage.IsMultiplayer = Menupage.Is_Ai = true;
        Race();
        // In multiplayer, each bike keeps its own save point, and the single-player savepoint
        // stays at Vector3.one.
        Run("touch Bike_1/BikeCollisionBody SavePoint1", "touch OpponentBike/BikeCollisionBody SavePoint2");
        Assert.Equal(new Vector3(100, 0, 0), RBike.obj.SafePointPos_MultiPlayer);
        Assert.Equal(new Vector3(200, 0, -0.03364044f), RBikeOpponent.Instance.Safepoint_op);
        Assert.Equal(Vector3.one, GameController.savepoint);
    }

    [Fact]
    public void StarRemovesItsParentAndCounts()
    {
        Race();
        Run("touch BikeCollisionBody StarTrigger", "wait 0.1");
        Assert.Equal(1, GameController.starsCollected);
        // Find throws ArgumentException once the star's parent is gone.
        Assert.Throws<System.ArgumentException>(() => Find("Star1"));
    }

    [Fact]
    public void BombUnderAWheelFailsTheLevel()
    {
        Race();
        Run("touch coll_rear_wheel Bomb");
        Assert.Equal("Sound2_8", Get<AudioSource>("SOURCE2").clip.name);
        Assert.True(Shown("ResumePage"));
    }

    [Fact]
    public void DynamicObjectsDoWhatTheirTypeSays()
    {
        Race();
        // Touches one trigger for each value of the enum, then checks every effect at once,
        // including an upward velocity of 90 on Bike_1.
        foreach (CheckDyanmicobjects.Typeofobject type in System.Enum.GetValues(typeof(CheckDyanmicobjects.Typeofobject)))
            Run("touch BikeCollisionBody " + type);
        Assert.False(Get<Rigidbody>("Fallingsphere/Sphereobj").isKinematic);
        Assert.True(!Shown("Pathbreak/Disableobject") && Shown("Pathbreak/Enableobject") && Get<AudioSource>("Pathbreak").isPlaying);
        Assert.Equal("Normaljump", Get<Animator>("Normaljump/Jumpanim").lastTrigger);
        Assert.Equal("Heavyjump", Get<Animator>("Heavyjump/Jumpanim").lastTrigger);
        Assert.Equal(90, Get<Rigidbody2D>("Bike_1").velocity.y, 3);
        Assert.Equal("Sidefall", Get<Animator>("Sidefall/Jumpanim").lastTrigger);
        Assert.False(Get<Rigidbody2D>("Fallaside/Bodyobj").isKinematic);
        Assert.True(Shown("Enabelobject/Objectotbeenable"));
        Assert.True(Shown("Blastset/Enableobj") && Shown("Blastset/Fire1") && !Get<Rigidbody>("Blastset/Barell1").isKinematic);
        // Both barrels are hidden within 10 s of the blast.
        Run("wait 10");
        Assert.False(Shown("Blastset/Barell1") || Shown("Blastset/Barell2"));
    }

    [Fact]
    public void FailingOffersTheResumePageAndCutsTheReward()
    {
        Race();
        Run("touch coll_front_wheel Bomb");
        Assert.False(Get<AudioSource>("Music1").isPlaying);
        Assert.Equal("Sound1_2", Get<AudioSource>("SORUCE1").clip.name);
        Assert.True(Shown("ResumePage"));
        // Failing sets slot 2's score to 1900, 100 below the 2000 that the AI test expects after
        // finishing.
        Assert.Equal(1900, GameController.levelscores[2]);
        RBike.Totalstunts = 2;
        Run("tap GameController ShowLevelFialPage");
        Assert.True(Shown("LevelFail"));
        // With 2 stunts, the fail texts are the stunts, " 0 " with its spaces, 0 and the cash
        // 888888888.
        Assert.Equal(new[] { "2", " 0 ", "0", "888888888" }, System.Array.ConvertAll(Get<GameController>("GameController").Levelfailtexts, t => t.text));
        Assert.Equal(Vector3.one, GameController.savepoint);
    }

    [Fact]
    public void FailingAgainstTheAiEndsTheLevel()
    {
        Menupage.IsMultiplayer = Menupage.Is_Ai = true;
        Race();
        // Against the AI, failing and then finishing completes the level with score 2000 and pays
        // no coins. Within 2.1 s none of the resume, multiplayer finish or complete pages is
        // shown.
        Run("touch Bike_1/coll_front_wheel Bomb", "touch Bike_1/BikeCollisionBody Finish", "wait 2.1");
        Assert.False(Shown("ResumePage") || Shown("MultiPlayerFinish"));
        Assert.Equal(0, PlayerPrefManager.GET_COINS());
        Assert.True(GameController.isLevelCompleted);
        Assert.Equal(2000, GameController.levelscores[2]);
        Assert.False(Shown("LevelComplete"));
    }

    [Fact]
    public void FinishingCompletesTheLevel()
    {
        PlayerPrefs.SetInt(Upgradepage.Totallevelsunlocked, 3);
        PlayerPrefs.SetInt(Upgradepage.Totalcash, 1000);
        Race();
        // A 720 degree turn counts 2 stunts. The texts are 2, 2000, 2200 and 3200, the last being
        // the 1000 cash set above plus 2200, and the unlocked levels rise from 3 to 4.
        Run("turn Bike_1 720", "touch BikeCollisionBody Finish");
        Assert.Equal(new[] { "2", "2000", "2200", "3200" }, System.Array.ConvertAll(Get<GameController>("GameController").Levelcompletetexts, t => t.text));
        Assert.Equal(4, PlayerPrefs.GetInt(Upgradepage.Totallevelsunlocked));
        // End effects appear in turn: the first at once, the second by 0.5 s, and the third with
        // the complete page by 1.5 s.
        Assert.True(Shown("Celebration1(Clone)") && Shown("EndEffect1(Clone)"));
        Assert.Throws<System.ArgumentException>(() => Find("EndEffect2(Clone)"));
        Run("wait 0.5");
        Assert.True(Shown("EndEffect2(Clone)") && !Shown("LevelComplete"));
        Run("wait 1");
        Assert.True(Shown("LevelComplete") && Shown("EndEffect3(Clone)"));
        Assert.True(Shown("Lcunlocklevels") && !Shown("Lcunlockbike"));
    }

    [Fact]
    public void EachFullTurnCountsAStunt()
    {
        Race();
        // A -360 turn counts one stunt and 300 adds none, but 100 more and then -800 bring the
        // total to 4.
        Run("turn Bike_1 -360");
        Assert.Equal(1, RBike.Totalstunts);
        Run("turn Bike_1 300");
        Assert.Equal(1, RBike.Totalstunts);
        Run("turn Bike_1 100", "turn Bike_1 -800");
        Assert.Equal(4, RBike.Totalstunts);
    }

    [Fact]
    public void HomeLoadsTheMenuAndMoreGamesReachesTheAds()
    {
        Race();
        Assert.Contains("more games", Printed("tap GameController moreGames"));
        Run("tap GameController GoHome", "wait 0.1");
        Assert.Equal("Menu", Host.SceneName);
    }

    [Fact]
    public void SoundManagerPlaysAndSwitchesMusicAndSounds()
    {
        Race();
        var sound = SoundManager.obj;
        Run("tap SoundManager EnableMusic");
        // Level 4 picks Music2, while the level left from start-up picks Music3.
        Assert.Equal("Music3", Get<AudioSource>("Music2").clip.name);
        Missionselectionpage.Levelselectedbyuser = 4;
        Run("tap SoundManager EnableMusic");
        Assert.Equal("Music2", Get<AudioSource>("Music2").clip.name);
        Run("tap SoundManager DisableMusic");
        Assert.True(Get<AudioSource>("Music1").mute && !Get<AudioSource>("Music1").enabled && SoundManager.ismutemusic);
        Run("tap SoundManager DisableSounds");
        // Stop clears the earlier playback, so the check sees whether PlaySource2Clip plays while
        // sounds are off.
        sound.SOURCE2.Stop();
        sound.PlaySource2Clip(1, 0);
        Assert.False(sound.IsSource2Playing());
        Run("tap SoundManager EnableSounds");
        sound.PlaySource2Clip(1, 0);
        Assert.True(sound.IsSource2Playing());
        sound.setPitch(1.5f);
        Assert.Equal(1.5f, sound.SOURCE4.pitch);
    }

    [Fact]
    public void MultiplayerWinnerIsShownAndPaidAtTheEndOfTheCount()
    {
        Menupage.IsMultiplayer = true;
        ConnectingPlayers.AiName = "Rex";
        Race();
        // The player's three colliders reach Finish, so the player wins and the frame scales to
        // 1.2. The prize shows 400 to 600 after 1 s, and 1000 coins are paid only after 2 s.
        Run("touch Bike_1/coll_front_wheel Finish", "touch Bike_1/BikeCollisionBody Finish", "touch Bike_1/coll_rear_wheel Finish", "wait 0.1");
        Assert.Equal(new[] { "Winner", "Lost", "Rex" }, new[] { TextOf("PlayerText"), TextOf("OpponentText"), TextOf("OpponentName") });
        Assert.Equal("Picture2", Get<Image>("Opponent").sprite.name);
        Assert.Equal(1.2f, Find("PlayerFrame").transform.localScale.x, 3);
        Assert.Equal(1f, Find("OpponentFrame").transform.localScale.x);
        Run("wait 1");
        Assert.InRange(int.Parse(TextOf("Prize")), 400, 600);
        Assert.Equal(0, PlayerPrefManager.GET_COINS());
        Run("wait 1");
        Assert.Equal(1000, PlayerPrefManager.GET_COINS());
        Assert.Equal("1000", TextOf("CoinsStatus"));
        Run("tap MultiPlayerFinish Rematch", "wait 0.1");
        // Rematch returns to the menu with start page 3.
        Assert.Equal(3, AllMenuController_BikeMaster.startwithPage);
        Assert.Equal("Menu", Host.SceneName);
    }

    [Fact]
    public void MultiplayerOpponentFirstLosesAndARematchWithoutTheFeeOpensTheStore()
    {
        Menupage.IsMultiplayer = true;
        Race();
        // The opponent finishes first, and a rematch request without coins opens the store. No
        // coins are paid even after 3 s.
        Run("touch OpponentBike/BikeCollisionBody Finish", "touch Bike_1/BikeCollisionBody Finish", "tap MultiPlayerFinish GotRematchRequest");
        Assert.Equal("Lost", TextOf("PlayerText"));
        Assert.Equal(1.2f, Find("OpponentFrame").transform.localScale.x, 3);
        Assert.True(Shown("storePageRef"));
        Run("wait 3");
        Assert.Equal(0, PlayerPrefManager.GET_COINS());
    }

    [Fact]
    public void CoinsAreAddedCheckedAndDeducted()
    {
        // 300 saved plus 300 gives 600. Deducting 601 fails and 600 succeeds, leaving 0. An
        // unsaved array key gives the default 7 twice.
        PlayerPrefs.SetInt(PlayerPrefManager.totalCoinsHave, 300);
        Race();
        Assert.Equal("300", TextOf("CoinsStatus"));
        PlayerPrefManager.ADDCOINS(300);
        Assert.Equal("600", TextOf("CoinsStatus"));
        Assert.False(PlayerPrefManager.CHECK_AND_DEDUCTCOINS(601));
        Assert.True(PlayerPrefManager.CHECK_AND_DEDUCTCOINS(600));
        Assert.Equal(0, PlayerPrefManager.GET_COINS());
        Assert.Equal(new[] { 7, 7 }, PlayerPrefManager.getIntArrayVal("levels", 7, 2));
        PlayerPrefManager.setIntArrayVal("levels", new[] { 3, 1 });
        Assert.Equal(new[] { 3, 1 }, PlayerPrefManager.getIntArrayVal("levels", 7, 2));
        PlayerPrefManager.setStrVal("name", "Sam");
        Assert.Equal("Sam", PlayerPrefManager.getStrVal("name"));
    }

    [Fact]
    public void ScreenshotsKeepTwoAndTheFirstIsShown()
    {
        Race();
        // Three captures fill only slots 0 and 1. Showing the image displays a 1098 by 1080
        // texture with a 960-wide rect, and clears slot 0.
        Run("tap capture Capturedata1", "tap capture Capturedata1", "tap capture Capturedata1", "wait 0.1");
        Assert.NotNull(capture.Photosarray[0]);
        Assert.NotNull(capture.Photosarray[1]);
        Assert.Null(capture.Photosarray[2]);
        Run("tap showphotos ShowImage");
        var shown = Get<Image>("Photo").overrideSprite;
        Assert.Equal((1098, 1080), (shown.texture.width, shown.texture.height));
        Assert.Equal(new Rect(0, 0, 960, 540).width, shown.rect.width);
        Assert.Null(capture.Photosarray[0]);
    }
}
