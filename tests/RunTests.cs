/*
 * Plays runs through the Game helper, using "wait" to pass time and "hit" to touch an item, and
 * checks the countdown, the wave pool of LevelManager, pickups, Power-UP timers, the losing and
 * end menus and the saved counters. Random.InitState is called before a hit when a test depends on
 * the random choice.
 */
using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void PlayCountsDownThenRunsAndPlacesWaves()
    {
        // Starting a run counts one more game, so the saved 1 becomes 2.
        Game.Start("MissionPlayGames", 1);
        Game.Run("Play");
        // The countdown shows 3, 2 and 1 a second apart, then "Go!!".
        Assert.Contains("CountDownText: \"3\"", Game.Run("wait 1"));
        Assert.Contains("CountDownText: \"2\"", Game.Run("wait 1"));
        Assert.Contains("CountDownText: \"1\"", Game.Run("wait 1"));
        Assert.Contains("CountDownText: \"Go!!\"", Game.Run("wait 0.7"));
        // LoadCharacter sets LastX to the camera's x plus WaveSpace. With the camera at 0 that is
        // 20, so the first clone sits at 20.0 with its first Coin 2 units into the wave.
        string Screen = Game.Run("wait 4");
        Assert.DoesNotContain("CountDownText", Screen);
        Assert.Contains("Pause: [Pause]", Screen);
        Assert.Contains("ScoreInfo: \"" + Game.UI.Controller.Score + "\"", Screen);
        Assert.InRange(Game.UI.Controller.Score, 15, 20);
        Assert.Contains("(Clone)@20.0 [Coin@22.0", Screen);
        Assert.Equal(2, PlayerPrefs.GetInt("MissionPlayGames"));
    }

    [Fact]
    public void WavesLeftBehindGoBackToThePoolAndComeAgainAhead()
    {
        // Character 4 has two waves, so LoadWavePool makes only two copies. FreeWave returns null
        // once both are in use, which stops the placing loop.
        Game.Start("PlayerUnlocked4", 1, "PlayerID", 4);
        string Screen = Game.Run("Play", "wait 20");
        Assert.Equal(2, Game.UI.Level.Pool.Length);
        // After 20 seconds, waves are placed 20 apart at 60 and 80. The one at 40 is taken back
        // once its x plus WaveSpace falls left of the screen, and is then free to come again
        // ahead.
        Assert.Contains("(Clone)@60.0 [", Screen);
        Assert.Contains("(Clone)@80.0 [", Screen);
        Assert.Contains("InkWave(Clone)", Screen);
        Assert.DoesNotContain("(Clone)@40.0", Screen.Substring(Screen.LastIndexOf("World")));
    }

    [Fact]
    public void CoinIsCollected()
    {
        // Touching the first Coin removes it from the wave and plays CoinSound. The run shows 1
        // coin, and both saved Coins and MissionTotalCoins go up by one.
        Game.Start("Coins", 10, "MissionTotalCoins", 4);
        Game.Run("Play", "wait 7");
        string Screen = Game.Run("hit Coin");
        Assert.Contains("AudioSource: sound CoinSound", Screen);
        Assert.Contains("CoinsInfo: \"1\"", Screen);
        Assert.Contains("[Coin@23.0 Coin@24.0 Obstacle", Screen);
        Assert.Equal(11, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(5, PlayerPrefs.GetInt("MissionTotalCoins"));
    }

    [Fact]
    public void PowerUPIsOnForItsUpgradedTimeOrTheWholeRun()
    {
        // EnablePowerUP reads Name + "Time" before DefaultTime, so the saved MagnetTime of 7
        // becomes the timer. Seed 1 fixes the random choice that makes the touched Power-UP the
        // Magnet.
        Game.Start("MagnetTime", 7, "MissionTotalPowerUPs", 1);
        Random.InitState(1);
        Game.Run("Play", "wait 7");
        string Screen = Game.Run("hit PowerUP");
        Assert.Contains("AudioSource: sound PowerUPSound", Screen);
        Assert.Contains("MagnetEffect", Screen);
        Assert.Equal(2, PlayerPrefs.GetInt("MissionTotalPowerUPs"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalPowerUPs"));
        Assert.Equal(1, PlayerPrefs.GetInt("MissionUseMagnet"));
        // Update takes deltaTime off the timer only while the effect is on, so the Magnet is still
        // on at 6.8 seconds and off by 7.2.
        Assert.Contains("MagnetEffect", Game.Run("wait 6.8"));
        Assert.DoesNotContain("MagnetEffect", Game.Run("wait 0.4"));
        // The next Power-UP is the Shield, which stays on after 20 more seconds. Each
        // EnablePowerUP call adds to PowerUPsUsed, which gives 2.
        Assert.Contains("ShieldEffect", Game.Run("hit PowerUP"));
        Assert.Contains("ShieldEffect", Game.Run("wait 20"));
        Assert.Equal(2, Game.UI.Level.PowerUPsUsed);
    }

    [Fact]
    public void ThirdDailyItemFinishesTheChallenge()
    {
        // The first item raises the saved count from 1 to 2. The third finishes the challenge,
        // turns it off, sets the next date to tomorrow and adds its 200-coin reward.
        Game.Start("ChallengeItems", 1, "ChallengeRewardDay", 2);
        Game.Run("Play", "wait 7", "hit ChallengeItem");
        Assert.Equal(2, PlayerPrefs.GetInt("ChallengeItems"));
        Game.Run("wait 4", "hit ChallengeItem", "hit Obstacle");
        Assert.Equal(3, PlayerPrefs.GetInt("ChallengeItems"));
        Assert.Equal(0, PlayerPrefs.GetInt("ChallengeON"));
        Assert.Equal(System.DateTime.Now.AddDays(1).Day, PlayerPrefs.GetInt("ChallengeNextDateDay"));
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Contains("Challenge completed: Day 1 - Reward: 200 coins.\"", Game.Run("SkipRevive"));
        Assert.Contains("\"Day 1: 3/3 - All daily items found!\" \"Come back in: ", Game.Run("BackToMainMenu", "OpenDailyChallengeMenu"));
    }

    [Fact]
    public void ConsumableIsUsedFromItsButton()
    {
        // With two Boosts held, the run shows their button. Using one enables its effect, hides
        // the button, leaves 1, and counts it in the mission, total and per-use values.
        Game.Start("BoostAmount", 2);
        Assert.Contains("UseBoost: [UseBoost <BoostIcon>]", Game.Run("Play"));
        string Screen = Game.Run("UseBoost");
        Assert.Contains("BoostEffect", Screen);
        Assert.DoesNotContain("UseBoost:", Screen);
        Assert.Equal(1, PlayerPrefs.GetInt("BoostAmount"));
        Assert.Equal(1, PlayerPrefs.GetInt("MissionTotalPowerUPs"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalPowerUPs"));
        Assert.Equal(1, PlayerPrefs.GetInt("MissionUseBoost"));
    }

    [Fact]
    public void UnusedConsumableButtonHidesAfterItsDisplayTime()
    {
        // Update counts down ButtonTimer for each single-use Power-UP, so the button is still
        // shown after 8.8 seconds and hidden by 9.2.
        Game.Start("BoostAmount", 1);
        Game.Run("Play");
        Assert.Contains("UseBoost:", Game.Run("wait 8.8"));
        Assert.DoesNotContain("UseBoost:", Game.Run("wait 0.4"));
    }

    [Fact]
    public void PauseStopsTheRunAndResumeGoesOn()
    {
        // Pausing shows the sound and music toggles and the resume button. While paused, the score
        // must not change.
        Game.Start();
        Game.Run("Play", "wait 5");
        string Screen = Game.Run("Pause");
        Assert.Contains("ToggleSoundEffects: [ToggleSoundEffects <SoundON>]\n  ToggleMusic: [ToggleMusic <MusicON>]\n  PauseMenu: [ResumeGame]", Screen);
        int Score = Game.UI.Controller.Score;
        Game.Run("wait 2");
        Assert.Equal(Score, Game.UI.Controller.Score);
        Screen = Game.Run("ResumeGame");
        Assert.DoesNotContain("PauseMenu", Screen);
        Assert.Contains("Pause: [Pause]", Screen);
        Game.Run("wait 1");
        Assert.True(Game.UI.Controller.Score > Score);
    }

    [Fact]
    public void ObstacleOpensTheLoosingMenuAndCoinsRevive()
    {
        // Seed 0 makes the losing menu offer the coin revive, priced at 100.
        Game.Start("Coins", 250);
        Game.Run("Play", "wait 7");
        Random.InitState(0);
        string Screen = Game.Run("hit Obstacle");
        Assert.Contains("AudioSource: sound DeathSound", Screen);
        Assert.Contains("LoosingMenu: \"100\" [Revive] [SkipRevive]", Screen);
        Assert.False(Game.UI.Player.GetComponent<SpriteRenderer>().enabled);
        Assert.True(Game.UI.Controller.animator.GetBool("Dead"));
        // The revive takes 100 of the 250 coins and clears the placed waves, and the player comes
        // back. TimesToRevive reads 2 afterwards.
        Screen = Game.Run("Revive");
        Assert.DoesNotContain("LoosingMenu", Screen);
        Assert.DoesNotContain("(Clone)", Screen);
        Assert.True(Game.UI.Player.GetComponent<SpriteRenderer>().enabled);
        Assert.False(Game.UI.Controller.animator.GetBool("Dead"));
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(2, Game.UI.Controller.TimesToRevive);
        // The revive sound plays after 1.2 seconds, and the run goes on.
        Assert.Contains("AudioSource: sound ReviveSound", Game.Run("wait 1.2"));
        Assert.True(Game.UI.Controller.IsRunning);
        Game.Run("wait 3");
        // The next death prices the revive at 200. With only 150 coins, pressing Revive keeps the
        // menu open and takes nothing.
        Random.InitState(0);
        Assert.Contains("LoosingMenu: \"200\" [Revive]", Game.Run("hit Obstacle"));
        Assert.Contains("LoosingMenu: \"200\" [Revive]", Game.Run("Revive"));
        Assert.Equal(150, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void AdButtonShowsTheAdThenThanksRevives()
    {
        Game.Start();
        Game.Run("Play", "wait 7");
        // Seed 1 offers the rewarded ad instead. Advertisement.Show reports Finished, so the
        // thanks panel offers a free revive.
        Random.InitState(1);
        Assert.Contains("LoosingMenu: \"100\" [ShowRewardedAd] [SkipRevive]", Game.Run("hit Obstacle"));
        string Screen = Game.Run("ShowRewardedAd");
        Assert.Contains("Unity Ads: rewardedVideo shown", Screen);
        Assert.Contains("thanks: \"Thanks for watching!\" [Revive]", Screen);
        Screen = Game.Run("Revive");
        Assert.DoesNotContain("LoosingMenu", Screen);
        Assert.DoesNotContain("thanks:", Screen);
        Assert.Equal(2, Game.UI.Controller.TimesToRevive);
    }

    [Fact]
    public void SkipReviveEndsTheGameWithANewBest()
    {
        // With a best of 10, ending the run shows the interstitial, plays the high-score sound and
        // saves the run's score as the new best.
        Game.Start("HighScore", 10);
        Game.Run("Play", "wait 7", "hit Coin", "hit Obstacle");
        string Screen = Game.Run("SkipRevive");
        Assert.Contains("AdMob: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", Screen);
        Assert.Contains("AudioSource: sound HighScoreSound", Screen);
        Assert.Equal(Game.UI.Controller.Score, PlayerPrefs.GetInt("HighScore"));
        Assert.Contains("EndGameMenu: \"Your Score: " + Game.UI.Controller.Score + " / Fishes: 1\" [RestartGame]", Screen);
    }

    [Fact]
    public void LoosingCountDownRunningOutSkipsTheRevive()
    {
        // The losing menu waits about five seconds: it is still shown at 4.9 and ended by 5.1. The
        // end menu then opens, and the unbeaten best of 1000 is kept.
        Game.Start("HighScore", 1000);
        Game.Run("Play", "wait 7", "hit Obstacle");
        Assert.Contains("LoosingMenu", Game.Run("wait 4.9"));
        string Screen = Game.Run("wait 0.2");
        Assert.Contains("AudioSource: sound ObstacleSound", Screen);
        Assert.Contains("EndGameMenu: \"Your Score: ", Screen);
        Assert.Equal(1000, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void GoalsReachedInTheRunUnlockAndTheThirdLevelsUp()
    {
        // Starting the run makes the saved game count 2, which completes the third goal; its
        // notice is shown by 4.2 seconds.
        Game.Start("MissionPlayGames", 1);
        Assert.Contains("MissionNotification: \"Goal 3 completed!\"", Game.Run("Play", "wait 4.2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Mission3Goal0"));
        // Three coins and the score reached in the later waiting complete the other two goals, so
        // LevelUP is set. The 200-coin reward plus the 3 coins collected gives 203.
        Game.Run("wait 3", "hit Coin", "hit Coin", "hit Coin", "wait 8", "hit Obstacle");
        Assert.True(Game.UI.Controller.LevelUP);
        Assert.Contains("Level up: 2 - Reward: 200 coins.\"", Game.Run("SkipRevive"));
        Assert.Equal(203, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void RestartGameReloadsIntoANewRun()
    {
        Game.Start();
        // RestartGame hides and destroys the banner, then starts a new run without Play. The saved
        // AutoPlay reads 0 once that run is going.
        Game.Run("Play", "wait 7", "hit Obstacle", "SkipRevive");
        Assert.Contains("AdMob: banner YOUR_BANNER_AD_UNIT_ID hidden\nAdMob: banner YOUR_BANNER_AD_UNIT_ID destroyed", Game.Run("RestartGame"));
        Assert.Contains("Pause: [Pause]", Game.Run("wait 4.5"));
        Assert.True(Game.UI.Controller.IsRunning);
        Assert.Equal(0, PlayerPrefs.GetInt("AutoPlay"));
    }

    [Fact]
    public void BackToMainMenuReloadsIntoTheMainMenu()
    {
        // BackToMainMenu tears down the banner the same way and returns to the home menu with the
        // player hidden.
        Game.Start();
        Game.Run("Play", "wait 5", "Pause");
        string Screen = Game.Run("BackToMainMenu");
        Assert.Contains("AdMob: banner YOUR_BANNER_AD_UNIT_ID hidden\nAdMob: banner YOUR_BANNER_AD_UNIT_ID destroyed", Screen);
        Assert.Contains("HomeMenu: [Play]", Screen);
        Assert.False(Game.UI.Player.activeSelf);
    }
}
