/*
 * Drives the scene's menus through the Game helper and checks the printed screen text and the
 * saved PlayerPrefs values that follow. Each test starts with Game.Start, which first clears
 * PlayerPrefs and then sets only the listed key and value pairs, so no test sees another test's
 * saved state. Game.Restart quits and starts again without clearing, so it checks what survives a
 * restart. Game.Run returns only what its own commands printed, so an assertion covers just those
 * commands.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartShowsTheSavedBestAndCoinsAndLoadsTheAds()
    {
        // Saved HighScore 120 with Level 3 must appear together as "Best: 120 (3)", and the saved
        // Coins as the coin count.
        string Screen = Game.Start("HighScore", 120, "Level", 3, "Coins", 450);
        Assert.Contains("ScoreInfo: \"Best: 120 (3)\"", Screen);
        Assert.Contains("CoinsInfo: \"450\"", Screen);
        Assert.Contains("AdMob: banner YOUR_BANNER_AD_UNIT_ID loaded\nAdMob: banner YOUR_BANNER_AD_UNIT_ID shown", Screen);
        Assert.Contains("AdMob: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded", Screen);
        // On a store with no challenge date, starting saves today's day as the challenge date and
        // turns the challenge on.
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("ChallengeDateDay", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("ChallengeON", 0));
    }

    [Fact]
    public void SoundAndMusicToggleAndAreHonouredAtTheNextStart()
    {
        // Starting empty leaves "SoundON" unset, and AudioManager.IsSoundON treats the default 0
        // as on, so the first toggle turns sound off.
        Game.Start();
        Assert.Contains("<SoundOFF>", Game.Run("ToggleSoundEffects"));
        string Screen = Game.Run("ToggleMusic", "OpenGoalsMenu");
        Assert.False(Game.UI.AudioScript.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("<MusicOFF>", Screen);
        // With sound off, opening a menu must not print the click sound.
        Assert.DoesNotContain("sound ClickSound", Screen);
        // The restart keeps PlayerPrefs, so the off settings must be read back at start: the music
        // source stays silent and the sound button shows SoundOFF.
        Screen = Game.Restart();
        Assert.False(Game.UI.AudioScript.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("[ToggleSoundEffects <SoundOFF>]", Screen);
        // Toggling both settings again restores the music and the click sound.
        Screen = Game.Run("ToggleSoundEffects", "ToggleMusic", "OpenGoalsMenu");
        Assert.True(Game.UI.AudioScript.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("sound ClickSound", Screen);
    }

    [Fact]
    public void CharacterBoughtWithEnoughCoinsStaysUnlockedAndAnotherIsEquipped()
    {
        // With 300 coins, the second character costs 250, so buying it leaves 50 and equips it at
        // once.
        Game.Start("Coins", 300);
        string Screen = Game.Run("OpenCharactersMenu", "CharactersNavigateRight");
        Assert.Contains("\"Clownfish: 250 fishes.\" [CharactersNavigateLeft] [CharactersNavigateRight] [PurchaseCharacter <FishIcon> \"250\"]", Screen);
        Screen = Game.Run("PurchaseCharacter");
        Assert.Contains("CoinsInfo: \"50\"", Screen);
        Assert.Contains("[PurchaseCharacter \"Equipped\"]", Screen);
        // After the restart, the unlock and the equipped ID 1 are still saved.
        Game.Restart();
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerUnlocked1"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerID"));
        // The menu opens on the first character, which is owned but not equipped, so pressing the
        // purchase button equips it for free and saves PlayerID 0.
        Assert.Contains("[PurchaseCharacter \"Equip\"]", Game.Run("OpenCharactersMenu"));
        Assert.Contains("[PurchaseCharacter \"Equipped\"]", Game.Run("PurchaseCharacter"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerID"));
    }

    [Fact]
    public void CharacterShortOfCoinsOpensAddFishes()
    {
        // With 100 of the 250 coins, the purchase fails with the error sound and the addFishes
        // panel, and no coins are taken.
        Game.Start("Coins", 100);
        string Screen = Game.Run("OpenCharactersMenu", "CharactersNavigateRight", "PurchaseCharacter");
        Assert.Contains("sound ErrorSound", Screen);
        Assert.Contains("addFishes: \"Not enough fishes", Screen);
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
        // Back2 closes the addFishes panel.
        Assert.DoesNotContain("addFishes", Game.Run("Back2"));
    }

    [Fact]
    public void CharactersNavigationStopsAtEitherEndWithTheErrorSound()
    {
        // At index 0, moving left is refused with the error sound.
        Game.Start();
        Assert.Contains("sound ErrorSound", Game.Run("OpenCharactersMenu", "CharactersNavigateLeft"));
        int i;
        // Eight moves right succeed, so the menu holds nine characters, and the ninth move must
        // fail and leave the Whale shown.
        for (i = 0; i < 8; i++)
        {
            Assert.Contains("sound ClickSound", Game.Run("CharactersNavigateRight"));
        }
        string Screen = Game.Run("CharactersNavigateRight");
        Assert.Contains("sound ErrorSound", Screen);
        Assert.Contains("<SeahorseImage> <WhaleImage> \"Whale: 2000 fishes.\"", Screen);
    }

    [Fact]
    public void EquippedCharacterShowsItsBackgroundPool()
    {
        // The equipped character 3 shows the Night pool; equipping the first character from the
        // menu switches the shown pool to Reef.
        Assert.Contains("World: Night1, Night2", Game.Start("PlayerUnlocked3", 1, "PlayerID", 3));
        Assert.Contains("World: Reef1, Reef2", Game.Run("OpenCharactersMenu", "PurchaseCharacter"));
    }

    [Fact]
    public void PowerUPUpgradesUntilFull()
    {
        // At MagnetLevel 3 the upgrade costs 300, so 1000 becomes 700; the text then shows level
        // 4/5, 6 seconds and the next price of 400.
        Game.Start("Coins", 1000, "MagnetLevel", 3);
        string Screen = Game.Run("OpenUpgradesMenu", "UpgradeMagnet");
        Assert.Contains("\"Magnet(upgrade: 4/5): A magnet for the stars. (6 seconds)\" [UpgradeMagnet \"400\"]", Screen);
        Assert.Contains("CoinsInfo: \"700\"", Screen);
        // The next upgrade takes 400, leaving 300, and level 5/5 shows "Full!".
        Screen = Game.Run("UpgradeMagnet");
        Assert.Contains("\"Magnet(upgrade: 5/5): A magnet for the stars. (7 seconds)\" [UpgradeMagnet \"Full!\"]", Screen);
        Assert.Contains("CoinsInfo: \"300\"", Screen);
        // At full level the button plays no sound and takes no coins.
        Assert.DoesNotContain("sound", Game.Run("UpgradeMagnet"));
        Assert.Equal(300, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void ConsumableIsBoughtOneAtATime()
    {
        // The Boost is a single-use item that costs 150, so 200 coins become 50 and one Boost is
        // held.
        Game.Start("Coins", 200);
        string Screen = Game.Run("OpenUpgradesMenu", "UpgradeBoost");
        Assert.Contains("\"Boost(single use: 1): A speed boost. (5 seconds)\" [UpgradeBoost \"150\"]", Screen);
        Assert.Contains("CoinsInfo: \"50\"", Screen);
        // With 50 coins left, a second Boost or a Magnet upgrade opens addFishes, and the coins
        // stay at 50.
        Assert.Contains("addFishes", Game.Run("UpgradeBoost"));
        Assert.Contains("addFishes", Game.Run("Back2", "UpgradeMagnet"));
        Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void UnlockingTheThirdGoalLevelsUp()
    {
        // Level 1 lists three goals; the first two can be completed by paying 100 coins each.
        Game.Start("Coins", 1000);
        string Screen = Game.Run("OpenGoalsMenu");
        Assert.Contains("GoalsMenu: \"Level: 1\" \"Score 50 points in one game.\" [Goal1 \"100\" <FishIcon>] \"Collect 3 stars in one game.\" [Goal2 \"100\" <FishIcon>] \"Play a total of 2 games: 0/2\"", Screen);
        Assert.Contains("[Goal1 <Check>]", Game.Run("Goal1"));
        // Goal 1 paid before the restart still shows as checked.
        Game.Restart();
        Assert.Contains("[Goal1 <Check>]", Game.Run("OpenGoalsMenu"));
        // Completing the third goal raises the level to 2. The expected 900 is 1000, minus three
        // goals at 100 each, plus the 200 level-up reward.
        Screen = Game.Run("Goal2", "Goal3");
        Assert.Contains("GoalsMenu: \"Level: 2\" \"Score a total of 300 points: 0/300\" [Goal1 \"100\" <FishIcon>]", Screen);
        Assert.Equal(900, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("MissionUnlocked0"));
    }

    [Fact]
    public void AfterTheLastMissionTheNextStageStarts()
    {
        // Level 4 with the first three missions unlocked opens on the goal to beat the player's
        // own best score.
        Game.Start("Coins", 1000, "Level", 4, "MissionUnlocked0", 1, "MissionUnlocked1", 1, "MissionUnlocked2", 1);
        Assert.Contains("\"Beat your own best score: 0\"", Game.Run("OpenGoalsMenu"));
        // Finishing that set moves to level 5 and MissionStage 2, and clears the saved unlock and
        // goal values.
        string Screen = Game.Run("Goal1", "Goal2", "Goal3");
        Assert.Contains("GoalsMenu: \"Level: 5\" \"Score 50 points in one game.\" [Goal1 \"100\" <FishIcon>]", Screen);
        Assert.Equal(2, PlayerPrefs.GetInt("MissionStage"));
        Assert.Equal(0, PlayerPrefs.GetInt("MissionUnlocked2"));
        Assert.Equal(0, PlayerPrefs.GetInt("Mission3Goal3"));
    }

    [Fact]
    public void GoalShortOfCoinsOpensAddFishes()
    {
        // Fifty coins are less than the 100 a goal costs, so the goal stays unpaid.
        Game.Start("Coins", 50);
        Assert.Contains("addFishes", Game.Run("OpenGoalsMenu", "Goal1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Mission1Goal0"));
    }

    [Fact]
    public void ChallengeMenuShowsTheDayAndTheTimer()
    {
        // The challenge text combines the saved day with the items found out of 3.
        Game.Start("ChallengeDay", 2, "ChallengeItems", 1);
        Assert.Contains("ChallengeMenu: \"Day 2: 1/3 - Collect daily items!\" \"Challenge ends in: ", Game.Run("OpenDailyChallengeMenu"));
    }

    /// <summary>
    /// Columns are the challenge-on flag, the next date in days from today, the saved reward day,
    /// the expected shown day and the expected new reward day.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 3, 1, 1)]     // a new day while the challenge is on: it starts over
    [InlineData(0, 0, 2, 5, 3)]     // finished, and the next date is today: the next day
    [InlineData(0, 0, 5, 5, 1)]     // the reward day wraps after 5
    [InlineData(0, -1, 3, 1, 1)]    // finished, but the next date was missed: it starts over
    public void NewDayAtStartRollsTheChallengeOver(int On, int NextDate, int RewardDay, int Day, int NewRewardDay)
    {
        // The saved challenge date is yesterday, so the start sees a new day and must decide
        // whether to continue the challenge or start it over.
        DateTime Yesterday = DateTime.Now.AddDays(-1), Next = DateTime.Now.AddDays(NextDate);
        Game.Start("ChallengeDateDay", Yesterday.Day, "ChallengeDateMonth", Yesterday.Month, "ChallengeDateYear", Yesterday.Year,
            "ChallengeON", On, "ChallengeDay", 4, "ChallengeRewardDay", RewardDay, "ChallengeItems", 3,
            "ChallengeNextDateDay", Next.Day, "ChallengeNextDateMonth", Next.Month, "ChallengeNextDateYear", Next.Year);
        // In every row the item count drops to 0 and the challenge is turned on again.
        Assert.Contains("\"Day " + Day + ": 0/3 - Collect daily items!\"", Game.Run("OpenDailyChallengeMenu"));
        Assert.Equal(NewRewardDay, PlayerPrefs.GetInt("ChallengeRewardDay"));
        Assert.Equal(1, PlayerPrefs.GetInt("ChallengeON"));
    }

    [Fact]
    public void NewDayWhileRunningRollsTheFinishedChallengeOver()
    {
        DateTime Yesterday = DateTime.Now.AddDays(-1);
        // A challenge finished today with its next date today shows the "Come back in" timer.
        Game.Start("ChallengeDateDay", DateTime.Now.Day, "ChallengeDateMonth", DateTime.Now.Month, "ChallengeDateYear", DateTime.Now.Year, "ChallengeON", 0, "ChallengeDay", 4, "ChallengeRewardDay", 2, "ChallengeItems", 3, "ChallengeNextDateDay", DateTime.Now.Day,
            "ChallengeNextDateMonth", DateTime.Now.Month, "ChallengeNextDateYear", DateTime.Now.Year);
        Assert.Contains("\"Come back in: ", Game.Run("OpenDailyChallengeMenu"));
        // Moving the saved date back to yesterday while the game runs must roll the challenge over
        // on the next frame: day 4 becomes 5 and reward day 2 becomes 3.
        PlayerPrefs.SetInt("ChallengeDateDay", Yesterday.Day);
        string Screen = Game.Run("wait 0.1");
        Assert.Contains("\"Challenge ends in: ", Screen);
        Assert.Equal(5, PlayerPrefs.GetInt("ChallengeDay"));
        Assert.Equal(3, PlayerPrefs.GetInt("ChallengeRewardDay"));
    }

    [Fact]
    public void RewardedAdGivesCoinsAndThanks()
    {
        Game.Start();
        // With no coins, the Boost opens addFishes. Its ad button calls Advertisement.Show, which
        // reports Finished, so 500 coins are added and the thanks panel opens.
        string Screen = Game.Run("OpenUpgradesMenu", "UpgradeBoost", "ShowRewardedAd2");
        Assert.Contains("Unity Ads: rewardedVideo shown", Screen);
        Assert.Contains("CoinsInfo: \"500\"", Screen);
        Assert.Contains("thanks2: \"Thanks for watching! +500 fishes\" [Back3]", Screen);
        // Back3 closes the thanks panel.
        Assert.DoesNotContain("thanks2", Game.Run("Back3"));
    }

    [Fact]
    public void BackFromEachMenuReturnsToTheMainMenu()
    {
        Game.Start();
        // Each menu's Back button must return to the home menu and hide itself.
        foreach (string Menu in new string[] { "OpenCharactersMenu", "OpenUpgradesMenu", "OpenGoalsMenu", "OpenDailyChallengeMenu" })
        {
            Game.Run(Menu);
            string Screen = Game.Run("Back");
            Assert.Contains("HomeMenu: [Play]", Screen);
            Assert.DoesNotContain("[Back]", Screen);
        }
    }
}
