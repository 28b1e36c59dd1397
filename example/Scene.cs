// The scene that Unity would load, built in code: the Main Camera, the UI that the UIManager names, the managers,
// 9 characters, the backgrounds, the power-ups, the missions and the waves. Sprites and clips are blank placeholders.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene as GameObjects and components in Build. Small helpers make each child
/// object under a parent, and buttons are tied to UIManager methods when a call is given.
/// </summary>
public static class Scene
{
    // Builds every object of the scene
    public static void Build()
    {
        // The camera is tagged MainCamera, which lets Camera.main find it; LevelManager uses
        // Camera.main to place waves and set LastX.
        GameObject MainCamera = new GameObject("Main Camera");
        MainCamera.tag = "MainCamera";
        MainCamera.AddComponent<Camera>();

        UIManager UI = new GameObject("UIManager").AddComponent<UIManager>();
        BuildAudio();
        LevelManager Level = new GameObject("LevelManager").AddComponent<LevelManager>();
        BuildMissions();
        BackgroundManager BG = BuildBackgrounds();
        // Every menu and control below is a child of this Canvas, and Host reaches it as
        // HomeMenu's parent.
        GameObject Canvas = new GameObject("Canvas");

        GameObject Home = Obj("HomeMenu", Canvas);
        Btn("Play", Home, UI.Play);
        Btn("OpenCharactersMenu", Home, UI.OpenCharactersMenu);
        Btn("OpenUpgradesMenu", Home, UI.OpenUpgradesMenu);
        Btn("OpenGoalsMenu", Home, UI.OpenGoalsMenu);
        Btn("OpenDailyChallengeMenu", Home, UI.OpenDailyChallengeMenu);
        // Host finds the Canvas through this field, so HomeMenu must stay a direct child of the
        // Canvas.
        UI.HomeMenu = Home;
        UI.ScoreInfo = Txt("ScoreInfo", Canvas);
        UI.CoinsInfo = Txt("CoinsInfo", Canvas);
        // The image is made a child of its toggle button, so the printout shows its sprite inside
        // the button's brackets.
        UI.SoundImage = Img("SoundImage", Btn("ToggleSoundEffects", Canvas, UI.ToggleSoundEffects).gameObject);
        UI.MusicImage = Img("MusicImage", Btn("ToggleMusic", Canvas, UI.ToggleMusic).gameObject);
        // These sprites are not placed in the scene; they are only handed to the UIManager.
        UI.SoundON = Art("SoundON");
        UI.SoundOFF = Art("SoundOFF");
        UI.MusicON = Art("MusicON");
        UI.MusicOFF = Art("MusicOFF");
        UI.BackButton = Btn("Back", Canvas, UI.Back);
        UI.PauseButton = Btn("Pause", Canvas, UI.Pause);
        // The pause button, countdown and mission notification start hidden, so FindButton and
        // Print skip them until something shows them.
        UI.PauseButton.gameObject.SetActive(false);
        UI.CountDownText = Txt("CountDownText", Canvas);
        UI.CountDownText.gameObject.SetActive(false);
        UI.MissionNotification = Obj("MissionNotification", Canvas);
        // The text is a child of the notification, so showing or hiding the notification also
        // shows or hides its text. MissionsManager shows it when a goal is met.
        UI.MissionNotificationText = Txt("MissionNotificationText", UI.MissionNotification);
        UI.MissionNotification.SetActive(false);

        UI.CharactersMenu = Obj("CharactersMenu", Canvas);
        UI.CharacterImage1 = Img("CharacterImage1", UI.CharactersMenu);
        UI.CharacterImage = Img("CharacterImage", UI.CharactersMenu);
        UI.CharacterImage2 = Img("CharacterImage2", UI.CharactersMenu);
        UI.CharacterDescription = Txt("CharacterDescription", UI.CharactersMenu);
        Btn("CharactersNavigateLeft", UI.CharactersMenu, UI.CharactersNavigateLeft);
        Btn("CharactersNavigateRight", UI.CharactersMenu, UI.CharactersNavigateRight);
        GameObject Purchase = Btn("PurchaseCharacter", UI.CharactersMenu, UI.PurchaseCharacter).gameObject;
        UI.BuyCharacterButtonText = Txt("BuyCharacterButtonText", Purchase);
        UI.fish = Img("fish", Purchase, Art("FishIcon"));
        UI.BuyCharacterButtonText2 = Txt("BuyCharacterButtonText2", Purchase);

        UI.UpgradesMenu = Obj("UpgradesMenu", Canvas);
        // The arguments are SpawnInGame, LastAllGame, DefaultTime, TimeToAdd, MaxLevel and Price.
        // Boost is the only one with SpawnInGame false, so LevelManager.Awake lists it as the only
        // consumable. Shield lasts all game, so its timer is never counted down.
        Level.PowerUP = new LevelManager.PowerUPVars[]
        {
            PowerUP("Magnet", "A magnet for the stars.", true, false, 5, 1, 5, 100),
            PowerUP("Shield", "A bubble shield.", true, true, 0, 0, 3, 200),
            PowerUP("Boost", "A speed boost.", false, false, 5, 0, 1, 150)
        };
        int i;
        // Each Power-UP gets a row in the Upgrades Menu: an icon, an info text and an upgrade
        // button, for example MagnetIcon, MagnetInfo and UpgradeMagnet.
        for (i = 0; i < Level.PowerUP.Length; i++)
        {
            LevelManager.PowerUPVars Row = Level.PowerUP[i];
            Row.MenuImage = Img(Row.Name + "Icon", UI.UpgradesMenu);
            Row.UpgradeText = Txt(Row.Name + "Info", UI.UpgradesMenu);
            Row.UpgradeButton = Btn("Upgrade" + Row.Name, UI.UpgradesMenu, null);
            // The price text is a child of its upgrade button, so it prints inside that button's
            // brackets.
            Row.UpgradeButtonText = Txt("Price", Row.UpgradeButton.gameObject);
        }
        Button Use = Btn("UseBoost", Canvas, null);
        // There is exactly one entry here, for the one consumable. LevelManager.Update uses the
        // same index for ConsPowerUPsUI as for UnSpawnablePowerUP, so the two arrays must have the
        // same length.
        UI.ConsPowerUPsUI = new UIManager.ConsPowerUPsVars[] { new UIManager.ConsPowerUPsVars() };
        UI.ConsPowerUPsUI[0].ConsPowerUPButton = Use;
        UI.ConsPowerUPsUI[0].ConsPowerUPImage = Img("BoostImage", Use.gameObject);
        Use.gameObject.SetActive(false);

        UI.GoalsMenu = Obj("GoalsMenu", Canvas);
        UI.LevelInfo = Txt("LevelInfo", UI.GoalsMenu);
        // Three slots match the three goals of each mission that MissionsManager checks.
        UI.MissionUI = new UIManager.MissionUIVars[3];
        UI.missioncheck = new GameObject[3];
        UI.fishicon = new GameObject[3];
        for (i = 0; i < 3; i++)
        {
            UI.MissionUI[i] = new UIManager.MissionUIVars();
            UI.MissionUI[i].MissionDescription = Txt("Goal" + (i + 1) + "Info", UI.GoalsMenu);
            UI.MissionUI[i].MissionButton = Btn("Goal" + (i + 1), UI.GoalsMenu, null);
            UI.MissionUI[i].MissionButtonText = Txt("Price", UI.MissionUI[i].MissionButton.gameObject);
            // The fish icon and check mark are children of each goal button, so hiding them
            // changes what that button shows.
            UI.fishicon[i] = Img("fishicon", UI.MissionUI[i].MissionButton.gameObject, Art("FishIcon")).gameObject;
            UI.missioncheck[i] = Img("missioncheck", UI.MissionUI[i].MissionButton.gameObject, Art("Check")).gameObject;
        }

        UI.ChallengeMenu = Obj("ChallengeMenu", Canvas);
        UI.ChallengeStatusText = Txt("ChallengeStatusText", UI.ChallengeMenu);
        UI.ChallengeTimerText = Txt("ChallengeTimerText", UI.ChallengeMenu);
        UI.ChallengeItem1UI = Img("ChallengeItem1UI", UI.ChallengeMenu, Art("DailyItem"));
        UI.ChallengeItem2UI = Img("ChallengeItem2UI", UI.ChallengeMenu, Art("DailyItem"));
        UI.ChallengeItem3UI = Img("ChallengeItem3UI", UI.ChallengeMenu, Art("DailyItem"));

        UI.PauseMenu = Obj("PauseMenu", Canvas);
        Btn("ResumeGame", UI.PauseMenu, UI.ResumeGame);
        // OpenGoalsMenu and BackToMainMenu repeat in several menus. Since PauseMenu and
        // EndGameMenu start hidden, typing OpenGoalsMenu at the start presses the home menu's
        // copy.
        Btn("OpenGoalsMenu", UI.PauseMenu, UI.OpenGoalsMenu);
        Btn("BackToMainMenu", UI.PauseMenu, UI.BackToMainMenu);
        UI.PauseMenu.SetActive(false);

        UI.LoosingMenu = Obj("LoosingMenu", Canvas);
        UI.ReviveInfo = Txt("ReviveInfo", UI.LoosingMenu);
        // Both revive buttons are kept as GameObjects, so the UIManager can show or hide them.
        UI.revivebt_coin = Btn("Revive", UI.LoosingMenu, UI.Revive).gameObject;
        UI.revivebt_ads = Btn("ShowRewardedAd", UI.LoosingMenu, UI.ShowRewardedAd).gameObject;
        Btn("SkipRevive", UI.LoosingMenu, UI.SkipRevive);
        UI.LoosingMenu.SetActive(false);

        UI.EndGameMenu = Obj("EndGameMenu", Canvas);
        UI.EndGameInfo = Txt("EndGameInfo", UI.EndGameMenu);
        Btn("RestartGame", UI.EndGameMenu, UI.RestartGame);
        Btn("OpenGoalsMenu", UI.EndGameMenu, UI.OpenGoalsMenu);
        Btn("BackToMainMenu", UI.EndGameMenu, UI.BackToMainMenu);
        UI.EndGameMenu.SetActive(false);

        UI.addFishes = Obj("addFishes", Canvas);
        // These messages are fixed texts; only the panel around them is shown or hidden.
        Txt("Message", UI.addFishes, "Not enough fishes: watch an ad for 500?");
        Btn("ShowRewardedAd2", UI.addFishes, UI.ShowRewardedAd2);
        Btn("Back2", UI.addFishes, UI.Back2);
        UI.addFishes.SetActive(false);
        UI.thanks = Obj("thanks", Canvas);
        Txt("Message", UI.thanks, "Thanks for watching!");
        // This Revive has the same name as the one in LoosingMenu. If both are shown, FindButton
        // returns the LoosingMenu one, because that menu comes first under the Canvas.
        Btn("Revive", UI.thanks, UI.Revive);
        UI.thanks.SetActive(false);
        UI.thanks2 = Obj("thanks2", Canvas);
        Txt("Message", UI.thanks2, "Thanks for watching! +500 fishes");
        Btn("Back3", UI.thanks2, UI.Back3);
        UI.thanks2.SetActive(false);

        // There are two main waves, whose Power-UP item is named Magnet or Shield.
        Level.MainWaves = new LevelManager.WaveVars[] { Wave("Wave1", "Magnet"), Wave("Wave2", "Shield") };
        UI.Players = new UIManager.PlayersVars[9];
        string[] Names = { "Fish", "Clownfish", "Pufferfish", "Shark", "Octopus", "Turtle", "Jellyfish", "Seahorse", "Whale" };
        for (i = 0; i < 9; i++)
        {
            // Prices rise by 250 per character: Fish is free, Clownfish costs 250, and so on up to
            // Whale at 2000.
            UI.Players[i] = Character(Names[i], i * 250);
        }
        // Only the first character starts unlocked.
        UI.Players[0].Unlocked = true;
        // Shark gets the Night1 piece and Whale gets Deep1.
        UI.Players[3].Background = BG.Background[1].Pool[0];
        UI.Players[8].Background = BG.Background[2].Pool[0];
        // Octopus has its own InkWave and shares the second main wave's object. Every other
        // character keeps the empty Wave array set in Character.
        UI.Players[4].Wave = new LevelManager.WaveVars[] { Wave("InkWave", "Magnet"), Level.MainWaves[1] };
        // Jellyfish has its own coin and death sounds; the other characters leave these fields
        // unset.
        UI.Players[6].CoinSound = Clip("ZapSound");
        UI.Players[6].DeathSound = Clip("JellyDeathSound");
    }

    // The AudioManager with its AudioSource and one blank clip for each sound
    private static void BuildAudio()
    {
        GameObject Obj = new GameObject("AudioManager");
        // The AudioSource sits on the same object as the AudioManager.
        Obj.AddComponent<AudioSource>();
        AudioManager Audio = Obj.AddComponent<AudioManager>();
        Audio.Music = Clip("Music");
        Audio.MainCoinSound = Clip("CoinSound");
        Audio.MainPowerUPSound = Clip("PowerUPSound");
        Audio.ClickSound = Clip("ClickSound");
        Audio.UpgradeSound = Clip("UpgradeSound");
        Audio.ErrorSound = Clip("ErrorSound");
        Audio.HighScoreSound = Clip("HighScoreSound");
        Audio.ObstacleSound = Clip("ObstacleSound");
        Audio.CountDownSound = Clip("CountDownSound");
        Audio.DeathSound = Clip("DeathSound");
        Audio.ReviveSound = Clip("ReviveSound");
    }

    // 4 missions of 3 goals, covering every kind of goal
    private static void BuildMissions()
    {
        MissionsManager Manager = new GameObject("MissionsManager").AddComponent<MissionsManager>();
        Manager.MissionUnlockPrice = 100;
        Manager.MissionsReward = 200;
        Manager.ChallengeReward = 100;
        // Twelve goals are filled in first and then grouped three per mission by index. Mission 0
        // gets goals 0 to 2: a run of 50, 3 coins in a run, and 2 games played. Mission 3 gets
        // goals 9 to 11.
        MissionsManager.GoalVars[] Goals = new MissionsManager.GoalVars[12];
        int i;
        for (i = 0; i < 12; i++)
        {
            Goals[i] = new MissionsManager.GoalVars();
        }
        // Each goal sets exactly one target, since GoalMet stops at the first nonzero one.
        Goals[0].OneDistance = 50;
        Goals[1].OneCoins = 3;
        Goals[2].PlayGames = 2;
        Goals[3].TotalDistance = 300;
        Goals[4].TotalCoins = 10;
        Goals[5].OnePowerUPs = 1;
        Goals[6].TotalPowerUPs = 3;
        Goals[7].UsePowerUP = 1;
        // The name must match a Power-UP's Name. GoalMet reads "MissionUse" plus this name, and
        // ResetPowerUPMissions writes keys built from the Power-UP names.
        Goals[7].PowerUPName = "Magnet";
        Goals[8].BlankScore = 40;
        Goals[9].BeatScore = 1;
        Goals[10].OneDistance = 200;
        Goals[11].TotalCoins = 20;
        Manager.Missions = new MissionsManager.MissionVars[4];
        for (i = 0; i < 4; i++)
        {
            Manager.Missions[i] = new MissionsManager.MissionVars();
            Manager.Missions[i].Goal = new MissionsManager.GoalVars[] { Goals[i * 3], Goals[i * 3 + 1], Goals[i * 3 + 2] };
        }
    }

    // 3 backgrounds of 2 pieces each, the first one shown for the characters without their own
    private static BackgroundManager BuildBackgrounds()
    {
        BackgroundManager BG = new GameObject("BackgroundManager").AddComponent<BackgroundManager>();
        string[] Names = { "Reef", "Night", "Deep" };
        BG.Background = new BackgroundManager.BackgroundVars[3];
        int i;
        for (i = 0; i < 3; i++)
        {
            BG.Background[i] = new BackgroundManager.BackgroundVars();
            // The pieces are named Reef1, Reef2, Night1 and so on, and are made at the top level,
            // not under the Canvas.
            BG.Background[i].Pool = new GameObject[] { new GameObject(Names[i] + "1"), new GameObject(Names[i] + "2") };
        }
        // Only Reef is marked MainBG.
        BG.Background[0].MainBG = true;
        return BG;
    }

    // A character, with what its PlayerMovement uses
    private static UIManager.PlayersVars Character(string Name, int Price)
    {
        UIManager.PlayersVars Player = new UIManager.PlayersVars();
        Player.Obj = new GameObject(Name);
        Player.Obj.AddComponent<Rigidbody2D>();
        Player.Obj.AddComponent<Collider2D>();
        Player.Obj.AddComponent<SpriteRenderer>();
        PlayerMovement Movement = Player.Obj.AddComponent<PlayerMovement>();
        Movement.Animate = true;
        Movement.animator = Player.Obj.AddComponent<Animator>();
        // The mission and challenge texts are children of the character. MissionsManager writes
        // into MissionMsg through UI.Controller.
        Movement.MissionMsg = Txt("MissionMsg", Player.Obj);
        Movement.ChallengeMsg = Txt("ChallengeMsg", Player.Obj);
        Player.Price = Price;
        // A price of 0 gives "Fish: free.", and 250 gives "Clownfish: 250 fishes.".
        Player.Description = Name + ": " + (Price == 0 ? "free." : Price + " fishes.");
        Player.Image = Art(Name + "Image");
        // This is an empty array, not null.
        Player.Wave = new LevelManager.WaveVars[0];
        return Player;
    }

    // A power-up, without its Upgrades Menu row
    private static LevelManager.PowerUPVars PowerUP(string Name, string Description, bool SpawnInGame, bool LastAllGame, int DefaultTime, int TimeToAdd, int MaxLevel, int Price)
    {
        LevelManager.PowerUPVars Power = new LevelManager.PowerUPVars();
        Power.Name = Name;
        Power.Description = Description;
        Power.Icon = Art(Name + "Icon");
        Power.SpawnInGame = SpawnInGame;
        Power.LastAllGame = LastAllGame;
        Power.DefaultTime = DefaultTime;
        Power.TimeToAdd = TimeToAdd;
        Power.MaxLevel = MaxLevel;
        Power.Price = Price;
        // Every Power-UP gets the same display time of 5.
        Power.ButtonDisplayTime = 5;
        Power.Effect = new GameObject(Name + "Effect");
        // The effect starts hidden. LevelManager.EnablePowerUP shows it, and Update hides it again
        // when its timer reaches 0 unless it lasts all game.
        Power.Effect.SetActive(false);
        return Power;
    }

    // A wave prefab: stars, an obstacle, a power-up and a daily item
    private static LevelManager.WaveVars Wave(string Name, string PowerUPName)
    {
        LevelManager.WaveVars Wave = new LevelManager.WaveVars();
        Wave.Obj = new GameObject(Name);
        // The items sit at x 2, 3, 4, 8, 12 and 16, in the order coins, obstacle, Power-UP, daily
        // item.
        Item("Coin", "Coin", Wave.Obj, 2);
        Item("Coin", "Coin", Wave.Obj, 3);
        Item("Coin", "Coin", Wave.Obj, 4);
        Item("Obstacle", "Obstacle", Wave.Obj, 8);
        Item(PowerUPName, "PowerUP", Wave.Obj, 12);
        Item("ChallengeItem", "ChallengeItem", Wave.Obj, 16);
        // The prefab stays inactive. LevelManager.LoadWavePool makes inactive copies of it, and
        // Update activates each copy and its children when placing it.
        Wave.Obj.SetActive(false);
        return Wave;
    }

    private static void Item(string Name, string Tag, GameObject Parent, float X)
    {
        GameObject Item = Obj(Name, Parent);
        // Host's hit command picks targets by these tags. A Power-UP item is named after its
        // Power-UP but tagged PowerUP, so it is hit with "hit PowerUP".
        Item.tag = Tag;
        Item.transform.position = new Vector3(X, 0, 0);
        // The collider is a trigger, so a hit arrives through OnTriggerEnter2D, the message Host
        // sends.
        Item.AddComponent<Collider2D>().isTrigger = true;
    }

    private static GameObject Obj(string Name, GameObject Parent)
    {
        GameObject Obj = new GameObject(Name);
        Obj.transform.SetParent(Parent.transform);
        return Obj;
    }

    private static Text Txt(string Name, GameObject Parent, string Value = "")
    {
        Text Text = Obj(Name, Parent).AddComponent<Text>();
        // The default empty text prints nothing until some code sets it, because Describe skips
        // empty texts.
        Text.text = Value;
        return Text;
    }

    private static Image Img(string Name, GameObject Parent, Sprite Sprite = null)
    {
        Image Image = Obj(Name, Parent).AddComponent<Image>();
        // With no sprite, Describe skips the image.
        Image.sprite = Sprite;
        return Image;
    }

    // A button; the UIManager adds the listeners of those with no call
    private static Button Btn(string Name, GameObject Parent, UnityAction Call)
    {
        Button Button = Obj(Name, Parent).AddComponent<Button>();
        if (Call != null) { Button.onClick.AddListener(Call); }
        return Button;
    }

    private static Sprite Art(string Name)
    {
        // The sprite is blank; only its name appears in the printout.
        Sprite Sprite = new Sprite();
        Sprite.name = Name;
        return Sprite;
    }

    private static AudioClip Clip(string Name)
    {
        // The clip is blank; only its name identifies it.
        AudioClip Clip = new AudioClip();
        Clip.name = Name;
        return Clip;
    }
}
