/*
 * Runs the game's whole front end: the main, character, upgrade, goal and daily challenge panels,
 * the pause, losing and end screens, and the banner, interstitial and rewarded ads. Every panel
 * switch works by turning the panel GameObjects on or off and setting MenuID. PlayerPrefs is the
 * shared store for coins, unlocks, upgrade levels, mission progress, sound settings and challenge
 * dates, and the other managers read the same keys. Start sets up the ads, rolls the daily
 * challenge over if the date changed, finds the managers, loads the characters and opens the main
 * menu, or starts a run at once when RestartGame left the AutoPlay flag set. Update keeps the
 * sound flags, the challenge rollover, the countdown and the challenge timer current each frame.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;

public class UIManager:MonoBehaviour
{
    // It is advisable to keep the Public Variables in the same order as they appear in the Inspector.

    //banner ads
    private InterstitialAd interstitial;
    /// <summary>
    /// Created in Start at the top of the screen and hidden and destroyed in OnDestroy, so each
    /// scene load owns exactly one banner.
    /// </summary>
    public BannerView bannerView;
    /// <summary>
    /// Ad unit identifiers passed straight into the BannerView and InterstitialAd constructors.
    /// </summary>
    private string bannerId= "YOUR_BANNER_AD_UNIT_ID";
    private string interstitialId="YOUR_INTERSTITIAL_AD_UNIT_ID";
    

    public GameObject HomeMenu;
	public GameObject EndGameMenu;
	public Text EndGameInfo;
	public GameObject PauseMenu;

    /// <summary>
    /// Indexed 0 to 2 by RefreshMissions: for each goal either this price icon or the matching
    /// missioncheck entry is shown, never both.
    /// </summary>
    public GameObject[] fishicon;

    public GameObject[] missioncheck;
    public GameObject[] fishicon2;
    /// <summary>
    /// Panel opened by every purchase that fails for lack of coins; Back2 and the coin-granting ad
    /// callback close it again.
    /// </summary>
    public GameObject addFishes;
    /// <summary>
    /// Shown by HandleShowResult whatever the ad result is, and hidden again as the first step of
    /// Revive.
    /// </summary>
    public GameObject thanks;
    /// <summary>
    /// Shown after the coin-granting rewarded ad finishes, skips or fails; Back3 hides it.
    /// </summary>
    public GameObject thanks2;

	public GameObject CharactersMenu;
	/// <summary>
	/// Shows "Equip" or "Equipped"; RefreshCharacterInfo hides it through alpha 0 when the browsed
	/// character is locked.
	/// </summary>
	public Text BuyCharacterButtonText;
    /// <summary>
    /// Shows the unlock price together with the fish image; both are made visible only for locked
    /// characters, by alpha instead of SetActive.
    /// </summary>
    public Text BuyCharacterButtonText2;
    public Image fish;
    public Text CharacterDescription;
	public Image CharacterImage;
	/// <summary>
	/// Side previews in the character shop: CharacterImage1 shows the previous character and
	/// CharacterImage2 the next one.
	/// </summary>
	public Image CharacterImage1;
	public Image CharacterImage2;
	public GameObject UpgradesMenu;
	
	/// <summary>
	/// One slot for each entry of Level.UnSpawnablePowerUP, at the same index, holding the in-run
	/// button and icon of a consumable power-up.
	/// </summary>
	[System.Serializable]
	public class ConsPowerUPsVars
	{
		public Button ConsPowerUPButton;
		public Image ConsPowerUPImage;
	}
	public ConsPowerUPsVars[] ConsPowerUPsUI;
	/// <summary>
	/// Set by LoadConsPowerUPs when at least one consumable qualifies; Update clears it and hides
	/// every button once the run reaches a state where consumables may no longer be used.
	/// </summary>
	private bool ShowingConsPowerUPs;
	
	public GameObject GoalsMenu;
	[System.Serializable]
	public class MissionUIVars
	{
		public Button MissionButton;
		public Text MissionButtonText;
		public Text MissionDescription;
	}
	public MissionUIVars[] MissionUI;
	public GameObject MissionNotification;
	public Text MissionNotificationText;

	public Text LevelInfo;
	public GameObject ChallengeMenu;
	public Text ChallengeStatusText;
	public Text ChallengeTimerText;
	public Image ChallengeItem1UI;
	public Image ChallengeItem2UI;
	public Image ChallengeItem3UI;
	
    public Text ScoreInfo;
	public Text CoinsInfo;
	public Button BackButton;
	public Button PauseButton;
	public GameObject LoosingMenu;
	public GameObject revivebt_coin;
	public GameObject revivebt_ads;
	public Text ReviveInfo;
	/// <summary>
	/// Base revive cost, multiplied by Controller.TimesToRevive: 100 on the first revive, and after
	/// a revive doubles TimesToRevive to 2 the next costs 200.
	/// </summary>
	public int RevivePrice = 100;

	public Image SoundImage;
	public Sprite SoundON;
	public Sprite SoundOFF;
	[HideInInspector] 
	public bool IsSoundON = true;
	public Image MusicImage;
	public Sprite MusicON;
	public Sprite MusicOFF;
	[HideInInspector] 
	public bool IsMusicON = true;
	public Text CountDownText;
	/// <summary>
	/// Seconds loaded into Controller.CountDown at Play; Update shows the text only once the
	/// rounded value is 3 or lower.
	/// </summary>
	public float CountDownTimer = 4;
	public float LoosingCountDownTimer = 5;
	/// <summary>
	/// Countdown used after a revive instead of CountDownTimer, so a revived run resumes sooner.
	/// </summary>
	public float ReviveCountDownTimer = 1;
	
	[System.Serializable]
	public class PlayersVars
	{
		public GameObject Obj;
		public int Price;						
		public bool Unlocked;
		public string Description;
		public Sprite Image;
		public GameObject Background;
		public LevelManager.WaveVars[] Wave;
		public AudioClip CoinSound;				
		public AudioClip PowerUPSound;			
		public AudioClip DeathSound;			
		public AudioClip ReviveSound;			
	}
    /// <summary>
    /// The persisted "PlayerID" key is an index into this array. RefreshCharacterInfo reads
    /// Players[PlayerID + 1] for indices 0 to 7, so the array needs at least nine entries once
    /// browsing reaches index 7.
    /// </summary>
    public PlayersVars[] Players;
	/// <summary>
	/// Object of the equipped character, chosen by ActivatePlayer and placed and activated by
	/// StartGame.
	/// </summary>
	[HideInInspector] public GameObject Player;
	
	// Private Variables
	[HideInInspector] public int MenuID = 0;	// 0 = in game, 1 = main menu, 2 = shop, 3 = Upgrades, 4 = Mission, 5 = Challenge
    /// <summary>
    /// In this class the index of the character being browsed in the shop, reset to 0 each time the
    /// shop opens; the equipped character lives only in PlayerPrefs "PlayerID".
    /// </summary>
    [HideInInspector] public int PlayerID;      // The current player ID
    /// <summary>
    /// Screen.height / 6, set in Start; the consumable power-up buttons are parked at Screen.height
    /// + Size at the start of every run.
    /// </summary>
    [HideInInspector] public int Size;          // The size of the button (for consumable power-ups)
    [HideInInspector] public int ShopID;		// The character ID in the CharactersMenu
   	[HideInInspector] public int MissionID;		// The current mission ID from the MissionManager
   	[HideInInspector] public Color LastColor;
	/// <summary>
	/// Set to true each time RefreshMissions finds every goal of the current mission completed.
	/// </summary>
	[HideInInspector] public bool LevelUPMsg;	// When user levels up, prints mission completed message in unpause menu
   	[HideInInspector] public bool ShowTapMsg;		// At the start of the game prints "tap" text
    [HideInInspector] public AudioManager AudioScript;
	[HideInInspector] public MissionsManager Manager;
	[HideInInspector] public PlayerMovement Controller;
	[HideInInspector] public LevelManager Level;
    public BackgroundManager BG;
    [HideInInspector] public int PauseID = 1;	// 0 = the game is not paused - 1 = the game is paused
    [HideInInspector] public Vector2 ScrollPosition = Vector2.zero;
    /// <summary>
    /// True while a menu owns the screen; it stops the countdown text and hides the consumable
    /// buttons in Update.
    /// </summary>
    [HideInInspector] public bool MainMenu = true;	// If TRUE - Show the Main Menu
    [HideInInspector] public bool ChallengeON;
    // Use this for initialization
    void Start()
    {
        // The interstitial is requested here so it has time to load before SkipRevive shows it at
        // the end of a run.
        interstitial = new InterstitialAd(interstitialId);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);

        //for banner
        bannerView = new BannerView(bannerId, AdSize.Banner, AdPosition.Top);

        // The banner is loaded and shown at once and stays up until OnDestroy.
        AdRequest ads = new AdRequest.Builder().Build();
        bannerView.LoadAd(ads);
        bannerView.Show();
        PauseID = 0;


        // A stored day of -1 means no challenge date has been written yet, so today is recorded
        // and the challenge starts out active.
        if (PlayerPrefs.GetInt("ChallengeDateDay",-1)==-1)
		{
			PlayerPrefs.SetInt("ChallengeDateDay",DateTime.Now.Day);
			PlayerPrefs.SetInt("ChallengeDateMonth",DateTime.Now.Month);
			PlayerPrefs.SetInt("ChallengeDateYear",DateTime.Now.Year);	
			PlayerPrefs.SetInt("ChallengeON",1);
		}
        else if (PlayerPrefs.GetInt("ChallengeDateDay",-1) != DateTime.Now.Day || PlayerPrefs.GetInt("ChallengeDateMonth",-1) != DateTime.Now.Month || PlayerPrefs.GetInt("ChallengeDateYear",-1) != DateTime.Now.Year)
		{
			// Today is stored first, so the rollover below runs only once per calendar day.
			PlayerPrefs.SetInt("ChallengeDateDay",DateTime.Now.Day);
			PlayerPrefs.SetInt("ChallengeDateMonth",DateTime.Now.Month);
			PlayerPrefs.SetInt("ChallengeDateYear",DateTime.Now.Year);	
				
			// If the challenge is still marked active when the date changes, the streak restarts
			// at day 1 with no items and reward day 1.
			if (PlayerPrefs.GetInt("ChallengeON",1)==1)
			{
				PlayerPrefs.SetInt("ChallengeDay",1);
				PlayerPrefs.SetInt("ChallengeRewardDay",1);
                PlayerPrefs.SetInt("ChallengeItems", 0);
			}
			else if (PlayerPrefs.GetInt("ChallengeON",1)==0)
			{
				// With the challenge marked inactive, the streak carries on only if today equals
				// the stored ChallengeNextDate in day, month and year. For example, with the 14th
				// stored, opening the game on the 14th moves ChallengeDay from 3 to 4, while
				// opening it on the 15th resets everything to day 1.
				if (PlayerPrefs.GetInt("ChallengeNextDateDay",0) == DateTime.Now.Day)
				{ 
					if (PlayerPrefs.GetInt("ChallengeNextDateMonth",0) == DateTime.Now.Month)
					{ 
						if (PlayerPrefs.GetInt("ChallengeNextDateYear",0) == DateTime.Now.Year)
						{ 
							PlayerPrefs.SetInt("ChallengeON",1);
							PlayerPrefs.SetInt("ChallengeDay",PlayerPrefs.GetInt("ChallengeDay",1)+1);
                            // The reward day cycles through 1 to 5: a stored 5 wraps back to 1 and
                            // any other value goes up by one.
                            if (PlayerPrefs.GetInt("ChallengeRewardDay", 1) == 5)
                            {
                                PlayerPrefs.SetInt("ChallengeRewardDay", 1);
                            }
                            else
                            {
                                PlayerPrefs.SetInt("ChallengeRewardDay", PlayerPrefs.GetInt("ChallengeRewardDay", 1) + 1);
                            }
                            PlayerPrefs.SetInt("ChallengeItems", 0);
	
						}
						else
						{
							// Any mismatch in year, month or day lands in one of these identical
							// reset branches and turns the challenge back on.
							PlayerPrefs.SetInt("ChallengeDay",1);
							PlayerPrefs.SetInt("ChallengeRewardDay",1);
                            PlayerPrefs.SetInt("ChallengeItems", 0);
                            PlayerPrefs.SetInt("ChallengeON", 1);
						}
					}
					else
					{
						PlayerPrefs.SetInt("ChallengeDay",1);
						PlayerPrefs.SetInt("ChallengeRewardDay",1);
                        PlayerPrefs.SetInt("ChallengeItems", 0);
                        PlayerPrefs.SetInt("ChallengeON", 1);
					}
				}
				else
				{
					PlayerPrefs.SetInt("ChallengeDay",1);
					PlayerPrefs.SetInt("ChallengeRewardDay",1);
                    PlayerPrefs.SetInt("ChallengeItems", 0);
                    PlayerPrefs.SetInt("ChallengeON", 1);
				}
			}                 
		}



        // The managers must be found before LoadPlayers, OpenMainMenu and the refresh calls, which
        // all go through BG, Level, Manager and AudioScript.
        AudioScript = FindObjectOfType(typeof(AudioManager)) as AudioManager;
        Manager = FindObjectOfType(typeof(MissionsManager)) as MissionsManager;
        Level = FindObjectOfType(typeof(LevelManager)) as LevelManager;
        BG = FindObjectOfType(typeof(BackgroundManager)) as BackgroundManager;
        // GetInt without a default returns 0 when the key is missing, so a first launch uses
        // Players[0].
        Controller = Players[PlayerPrefs.GetInt("PlayerID")].Obj.GetComponent<PlayerMovement>();
        Size = Screen.height / 6;
        LoadPlayers();
        MenuID = 1;
        // OpenMainMenu already calls RefreshMissions, which reads Controller, so Controller must
        // be set above this line.
        OpenMainMenu();

        // These add listeners without removing old ones, so calling them again would fire each
        // handler more than once per click.
        SetMissionsButtons();
        SetUpgradeButtons();
        RefreshUpgradesInfo();
        // RefreshCharacterInfo ends in LoadPlayers, so the characters and backgrounds get hidden
        // and re-activated a second time here.
        RefreshCharacterInfo();
       
        // RestartGame sets AutoPlay and reloads the scene; this block then repeats what Play does,
        // so the new run begins without going through the main menu.
        if (PlayerPrefs.GetInt("AutoPlay", 0) == 1)
        {
            Level.LoadCharacter();

            int i;
            for (i = 0; i < Level.UnSpawnablePowerUP.Length; i++)
            {
                // Each consumable's button position is set to just past the screen height and its
                // timer to its full display time, the same reset Play does; on a 1920 px screen
                // Size is 320, so ButtonY is 2240.
                Level.PowerUP[Level.UnSpawnablePowerUP[i]].ButtonY = Screen.height + Size;
                Level.PowerUP[Level.UnSpawnablePowerUP[i]].ButtonTimer = Level.PowerUP[Level.UnSpawnablePowerUP[i]].ButtonDisplayTime;
            }
            Controller.CountDown = CountDownTimer;
            CountDownText.gameObject.SetActive(true);
            if (AudioScript.CountDownSound != null) { PlaySound(AudioScript.CountDownSound); }
            MainMenu = false;
            MenuID = 0;
            if (HomeMenu != null) { HomeMenu.gameObject.SetActive(false); }
            if (EndGameMenu != null) { EndGameMenu.gameObject.SetActive(false); }
            if (PauseMenu != null) { PauseMenu.gameObject.SetActive(false); }
            if (CharactersMenu != null) { CharactersMenu.gameObject.SetActive(false); }
            if (UpgradesMenu != null) { UpgradesMenu.gameObject.SetActive(false); }
            if (GoalsMenu != null) { GoalsMenu.gameObject.SetActive(false); }
            if (ChallengeMenu != null) { ChallengeMenu.gameObject.SetActive(false); }
            if (PauseButton != null) { PauseButton.gameObject.SetActive(false); }
            CoinsInfo.gameObject.SetActive(false);
            ScoreInfo.gameObject.SetActive(false);
            BackButton.gameObject.SetActive(false);
            SoundImage.transform.parent.gameObject.SetActive(false);
            MusicImage.transform.parent.gameObject.SetActive(false);
            // The flag is cleared at once, so a later scene load, such as BackToMainMenu, opens
            // the menu instead.
            PlayerPrefs.SetInt("AutoPlay", 0);
            Controller.enabled = true;
  
            ShowingConsPowerUPs = false;
            LoadConsPowerUPs();

            RefreshMissions();
            StartGame();
        }


        // The stored sound flags are inverted (0 means on), which makes a missing key mean on.
        if (PlayerPrefs.GetInt("SoundON") == 0)
        {
            IsSoundON = true;
            SoundImage.sprite = SoundON;
        }
        else
        {
            IsSoundON = false;
            SoundImage.sprite = SoundOFF;
        }
        if (PlayerPrefs.GetInt("MusicON") == 0)
		{
            IsMusicON = true;
            // Music plays through AudioScript's own AudioSource, the same one PlaySound uses for
            // one-shot effects.
            AudioScript.GetComponent<AudioSource>().clip = AudioScript.Music;
            AudioScript.GetComponent<AudioSource>().Play();
            MusicImage.sprite = MusicON;
        }
        else
        {
            IsMusicON = false;
            AudioScript.GetComponent<AudioSource>().Stop();
            MusicImage.sprite = MusicOFF;
        }
    }

    // Load all the characters and configure their stats
	private void LoadPlayers()
	{
		// Every pooled object of every background is turned off first, so that ActivatePlayer then
		// turns on only the set that belongs to the equipped character.
		int i;
        for (i = 0; i < BG.Background.Length; i++)
        {
            foreach (GameObject child in BG.Background[i].Pool) 
			{
                child.SetActive(false);
			}
		}
		// Index 0 is only hidden; its Unlocked value is never read from PlayerPrefs, so it keeps
		// whatever the Inspector holds.
		Players[0].Obj.SetActive(false);
	    for (i = 1; i < Players.Length; i++)
        {
            if (Players[i].Background != null) { Players[i].Background.gameObject.SetActive(false); }
            Players[i].Obj.SetActive(false);
			// Reads keys such as "PlayerUnlocked3"; a missing key or 0 locks the character, 1
			// unlocks it, and any other value leaves the Inspector setting alone.
			if (PlayerPrefs.GetInt("PlayerUnlocked" + i,0) == 0)
			{
                Players[i].Unlocked = false;
            }
            else if (PlayerPrefs.GetInt("PlayerUnlocked" + i, 0) == 1)
            {
                Players[i].Unlocked = true;
            }
        }
        ActivatePlayer();
  	}

  	//  Activate the current Character
	private void ActivatePlayer()
	{
        // Only the reference is stored here; StartGame is what activates and places the object.
        Player = Players[PlayerPrefs.GetInt("PlayerID", 0)].Obj;
        int i;
        // A character with its own Background gets it looked up through BG.FindBackgroundID, and a
        // negative result enables no background at all.
        if (Players[PlayerPrefs.GetInt("PlayerID", 0)].Background)
        {
			i = BG.FindBackgroundID(Players[PlayerPrefs.GetInt("PlayerID", 0)].Background);
			if (i >= 0)
			{
				foreach (GameObject child in BG.Background[i].Pool) 
				{
					child.SetActive(true);
				}
			}
		}
		else
        {
			// Without its own background, every background flagged MainBG is turned on.
			for (i = 0; i < BG.Background.Length; i++)
			{
				if (BG.Background[i].MainBG) 
				{
					foreach (GameObject child in BG.Background[i].Pool)
					{
						child.SetActive(true);
					}
				}
			}		
		}
		
		// An empty Wave array means the character falls back to Level.MainWaves; LoadWavePool has
		// to run after this choice so the pool is built from the chosen waves.
		if (Players[PlayerPrefs.GetInt("PlayerID", 0)].Wave.Length > 0)
		{
			Level.Wave = Players[PlayerPrefs.GetInt("PlayerID", 0)].Wave;
		}
		else
		{
			Level.Wave = Level.MainWaves;
		}		
		Level.LoadWavePool();

		// Each sound uses the character's own clip when it is set and the manager's default clip
		// otherwise.
		if (Players[PlayerPrefs.GetInt("PlayerID", 0)].CoinSound != null)
		{
			AudioScript.CoinSound = Players[PlayerPrefs.GetInt("PlayerID", 0)].CoinSound;
		}
		else
		{
			AudioScript.CoinSound = AudioScript.MainCoinSound;
		}
		if (Players[PlayerPrefs.GetInt("PlayerID", 0)].PowerUPSound != null)
		{
			AudioScript.PowerUPSound = Players[PlayerPrefs.GetInt("PlayerID", 0)].PowerUPSound;
		}
		else
		{
			AudioScript.PowerUPSound = AudioScript.MainPowerUPSound;
		}
		if (Players[PlayerPrefs.GetInt("PlayerID", 0)].DeathSound != null)
		{
			AudioScript.DeathSound = Players[PlayerPrefs.GetInt("PlayerID", 0)].DeathSound;
		}
		else
		{
			AudioScript.DeathSound = AudioScript.DeathSound;
		}
		if (Players[PlayerPrefs.GetInt("PlayerID", 0)].ReviveSound != null)
		{
			AudioScript.ReviveSound = Players[PlayerPrefs.GetInt("PlayerID", 0)].ReviveSound;
		}
		else
		{
			AudioScript.ReviveSound = AudioScript.ReviveSound;
		}
		
	}
	
	// Starts the game
	private void StartGame()
	{
		// The player goes to screen x = (width - width/5)/5 at the bottom edge, using integer
		// division: a width of 1080 gives (1080 - 216) / 5 = 172 px. The player's own z is kept.
		Vector3 ScreenPosition = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width - Screen.width/5)/5, 0, 0));
		Player.gameObject.SetActive(true);
        Player.transform.position = new Vector3(ScreenPosition.x, ScreenPosition.y, Player.transform.position.z);
       
	}
	
	private void Update()
	{
		// Writing the flags every frame keeps PlayerPrefs in step with the toggle buttons, which
		// only change the bool fields.
		if (IsSoundON)
		{
			PlayerPrefs.SetInt("SoundON", 0);
        }
		else
		{
			PlayerPrefs.SetInt("SoundON", 1);
		}
		if (IsMusicON)
		{
			PlayerPrefs.SetInt("MusicON", 0);
        }
		else
		{
			PlayerPrefs.SetInt("MusicON", 1);
		}
		// Fetched again every frame so that Controller follows the character equipped in the shop.
		Controller = Players[PlayerPrefs.GetInt("PlayerID")].Obj.GetComponent<PlayerMovement>();
		
		
		// Daily Challenge Handler		
		if (PlayerPrefs.GetInt("ChallengeDateDay",-1) != DateTime.Now.Day || PlayerPrefs.GetInt("ChallengeDateMonth",-1) != DateTime.Now.Month || PlayerPrefs.GetInt("ChallengeDateYear",-1) != DateTime.Now.Year)
		{
			PlayerPrefs.SetInt("ChallengeDateDay",DateTime.Now.Day);
			PlayerPrefs.SetInt("ChallengeDateMonth",DateTime.Now.Month);
			PlayerPrefs.SetInt("ChallengeDateYear",DateTime.Now.Year);	

			if (PlayerPrefs.GetInt("ChallengeON",1)==1)
			{
				PlayerPrefs.SetInt("ChallengeDay",1);
				PlayerPrefs.SetInt("ChallengeRewardDay",1);
                PlayerPrefs.SetInt("ChallengeItems", 0);
			}
			else if (PlayerPrefs.GetInt("ChallengeON",1)==0)
			{
				if (PlayerPrefs.GetInt("ChallengeNextDateDay",0) == DateTime.Now.Day)
				{ 
					if (PlayerPrefs.GetInt("ChallengeNextDateMonth",0) == DateTime.Now.Month)
					{ 
						if (PlayerPrefs.GetInt("ChallengeNextDateYear",0) == DateTime.Now.Year)
						{ 
							PlayerPrefs.SetInt("ChallengeON",1);
							PlayerPrefs.SetInt("ChallengeDay",PlayerPrefs.GetInt("ChallengeDay",1)+1);
                            if (PlayerPrefs.GetInt("ChallengeRewardDay", 1) == 5)
                            {
                                PlayerPrefs.SetInt("ChallengeRewardDay", 1);
                            }
                            else
                            {
                                PlayerPrefs.SetInt("ChallengeRewardDay", PlayerPrefs.GetInt("ChallengeRewardDay", 1) + 1);
                            }
                            PlayerPrefs.SetInt("ChallengeItems", 0);
						}
						else
						{
							PlayerPrefs.SetInt("ChallengeDay",1);
							PlayerPrefs.SetInt("ChallengeRewardDay",1);
                            PlayerPrefs.SetInt("ChallengeItems",0);
                            PlayerPrefs.SetInt("ChallengeON",1);
						}
					}
					else
					{
						PlayerPrefs.SetInt("ChallengeDay",1);
						PlayerPrefs.SetInt("ChallengeRewardDay",1);
                        PlayerPrefs.SetInt("ChallengeItems", 0);
                        PlayerPrefs.SetInt("ChallengeON", 1);
					}
				}
				else
				{
					PlayerPrefs.SetInt("ChallengeDay",1);
					PlayerPrefs.SetInt("ChallengeRewardDay",1);
                    PlayerPrefs.SetInt("ChallengeItems", 0);
                    PlayerPrefs.SetInt("ChallengeON", 1);
				}
			}

                
		}
		
		// The time left until midnight: at 14:05:30 this gives 9, 54 and 29, shown as "09:54:29"
		// after the padding below.
		if (MenuID == 5)
		{
			int hours, minutes, seconds;
			hours = 23 - DateTime.Now.Hour;
			minutes = 59 - DateTime.Now.Minute;
			seconds = 59 - DateTime.Now.Second;
			string ch, cm, cs;
			ch = hours.ToString();
			cm = minutes.ToString();
			cs = seconds.ToString();
			if (hours < 10)
			{
				ch = "0" + hours.ToString();
			}
			if (minutes < 10)
			{
				cm = "0" + minutes.ToString();
			}
			if (seconds < 10)
			{
				cs = "0" + seconds.ToString();
			}
			
			// The wording depends on whether today's challenge is still active (1) or already done
			// (0).
			if (PlayerPrefs.GetInt("ChallengeON",1)==0)
			{
				ChallengeTimerText.text = "Come back in: " + ch + ":" + cm + ":" + cs + " for the next challenge.";
			}
			else if (PlayerPrefs.GetInt("ChallengeON",1)==1)
			{
				ChallengeTimerText.text = "Challenge ends in: " + ch + ":" + cm + ":" + cs;
			}
		}

		// The mission message is mirrored only while a run is actually in progress.
		if (Controller.IsRunning && !Controller.IsPaused && !Controller.IsLoosing && !Controller.Lost)
		{
			MissionNotificationText.text = Controller.MissionMsg.text;
		}		
		// CountDown is rounded: 2.6 shows "3", 0.4 shows "Go!!", and values that round above 3
		// leave the text unchanged, so the first second of a countdown of 4 shows no number.
		if (Controller.CountDown > 0 && !MainMenu)
		{
			if (Mathf.Round(Controller.CountDown).ToString() == "0")
			{
				CountDownText.text = "Go!!";
			}
			else if (Mathf.Round(Controller.CountDown) <= 3)
			{
				CountDownText.text = Mathf.Round(Controller.CountDown).ToString();
			}
		}
		if (ShowingConsPowerUPs)
		{
			// The consumable buttons are withdrawn as soon as the player is going down, paused,
			// losing, lost or in a menu, when there are no consumables, or after any revive, since
			// each revive doubles TimesToRevive away from 1.
			if (Controller.GoingDown || Controller.IsPaused || Controller.IsLoosing || Controller.Lost || MainMenu || Level.UnSpawnablePowerUP.Length <= 0 || Controller.TimesToRevive != 1)
			{
				ShowingConsPowerUPs = false;
				HideConsPowerUP();
			}	
		}
	}
	
	// Configures the Main Menu
	public void OpenMainMenu()
	{
		// The coin and score texts and the challenge status are refreshed on every return here,
		// because purchases and runs change them.
		MenuID = 1;
        MainMenu = true;
        if (HomeMenu != null) { HomeMenu.gameObject.SetActive(true); }
        if (EndGameMenu != null) { EndGameMenu.gameObject.SetActive(false); }
		if (PauseMenu != null) { PauseMenu.gameObject.SetActive(false); }
        if (CharactersMenu != null) { CharactersMenu.gameObject.SetActive(false); }
        if (UpgradesMenu != null) { UpgradesMenu.gameObject.SetActive(false); }
        if (GoalsMenu != null) { GoalsMenu.gameObject.SetActive(false); }
        if (ChallengeMenu != null) { ChallengeMenu.gameObject.SetActive(false); }
        RefreshMissions();
        RefreshDailyChallengeUI();
        SetMenuScore();
        if (BackButton != null) { BackButton.gameObject.SetActive(false); }
	}
	
	// Method configured in the Back Button (in the Inspector)
	public void Back()
	{
	    // During a run or after a loss, Back closes the goals or challenge overlay and returns to
	    // the pause menu or the end menu; otherwise it goes back to the main menu.
	    if (Controller.IsRunning || Controller.Lost)
	    {
            if (Controller.IsPaused) { PauseMenu.gameObject.SetActive(true); }
            if (GoalsMenu != null) { GoalsMenu.gameObject.SetActive(false); }
            if (ChallengeMenu != null) { ChallengeMenu.gameObject.SetActive(false); }
            if (Controller.Lost) { OpenEndGameMenu(); }
	        BackButton.gameObject.SetActive(false);
	    }
	    else
	    {
		    PlaySound(AudioScript.ClickSound);
		    OpenMainMenu();
	    }
	}
	
    // Method configured in the Back Button (in the Inspector)
    public void Back2()
    {
        addFishes.SetActive(false);
    }

    public void Back3()
    {
        thanks2.SetActive(false);
    }
    // Configures the Menu Score/Coins information
    public void SetMenuScore()
	{
		if (ScoreInfo != null) 
		{ 
			ScoreInfo.gameObject.SetActive(true); 
			// Formatted as best score and level, for example "Best: 1200 (4)".
			ScoreInfo.text = "Best: " + PlayerPrefs.GetInt("HighScore",0) + " (" + PlayerPrefs.GetInt("Level",1) + ")"; 
		}
        if (CoinsInfo != null) 
		{ 
			CoinsInfo.gameObject.SetActive(true);
		CoinsInfo.text = PlayerPrefs.GetInt("Coins",0).ToString(); 
        }
	}
	
	// Method configured in the Sound Toggle (in the Inspector)
	public void ToggleSoundEffects()
	{
        // Only the flag and the icon change here; Update stores the flag, and PlaySound checks
        // AudioScript.IsSoundON, a separate field.
        IsSoundON = !IsSoundON;
        if (!IsSoundON)
        {
            SoundImage.sprite = SoundOFF;
        }
        else
        {
            SoundImage.sprite = SoundON;
        }
	}
	
	// Method configured in the Music Toggle (in the Inspector)
	public void ToggleMusic()
	{
        IsMusicON = !IsMusicON;
        
        if (IsMusicON)
        {
            // The clip is assigned again before Play, so turning music on always starts
            // AudioScript.Music from the beginning.
            AudioScript.GetComponent<AudioSource>().clip = AudioScript.Music;
            AudioScript.GetComponent<AudioSource>().Play();
            MusicImage.sprite = MusicON;
        }
        else
        {
            AudioScript.GetComponent<AudioSource>().Stop();
            MusicImage.sprite = MusicOFF;
        }
    }
	
	// Opens the Characters Menu
	public void OpenCharactersMenu()
	{
        MenuID = 2;
		if (HomeMenu != null) { HomeMenu.gameObject.SetActive(false); }
        if (EndGameMenu != null) { EndGameMenu.gameObject.SetActive(false); }
		if (PauseMenu != null) { PauseMenu.gameObject.SetActive(false); }
        if (CharactersMenu != null) { CharactersMenu.gameObject.SetActive(true); }
        if (UpgradesMenu != null) { UpgradesMenu.gameObject.SetActive(false); }
        if (GoalsMenu != null) { GoalsMenu.gameObject.SetActive(false); }
        if (ChallengeMenu != null) { ChallengeMenu.gameObject.SetActive(false); }
        // Browsing always starts at the first character, whichever one is equipped.
        PlayerID = 0;
		RefreshCharacterInfo();
        if (BackButton != null) { BackButton.gameObject.SetActive(true); }
		PlaySound(AudioScript.ClickSound);
	}
	
    // Configures the visual and details for the current character
	public void RefreshCharacterInfo()
	{
		CharacterDescription.text = Players[PlayerID].Description;
        CharacterImage.sprite = Players[PlayerID].Image;
        // At index 0 the left preview is made transparent and the right one shows Players[1]; from
        // 1 to 7 both sides show neighbours; from 8 on the right preview is made transparent.
        if (PlayerID == 0)
		{
			CharacterImage1.color = new Color(CharacterImage1.color.r,CharacterImage1.color.g,CharacterImage1.color.b,0);
			CharacterImage2.color = new Color(CharacterImage1.color.r,CharacterImage1.color.g,CharacterImage1.color.b,0.7f);
			CharacterImage2.sprite = Players[PlayerID+1].Image;
		}
		if (PlayerID > 0 && PlayerID < 8)
		{
			CharacterImage1.color = new Color(CharacterImage1.color.r,CharacterImage1.color.g,CharacterImage1.color.b,0.7f);
			CharacterImage2.color = new Color(CharacterImage2.color.r,CharacterImage2.color.g,CharacterImage2.color.b,0.7f);
			CharacterImage1.sprite = Players[PlayerID - 1].Image;
			CharacterImage2.sprite = Players[PlayerID + 1].Image;
			
		}
		if (PlayerID >= 8)
		{
			CharacterImage1.color = new Color(CharacterImage1.color.r,CharacterImage1.color.g,CharacterImage1.color.b,0.7f);
			CharacterImage2.color = new Color(CharacterImage2.color.r,CharacterImage2.color.g,CharacterImage2.color.b,0);
			CharacterImage1.sprite = Players[PlayerID - 1].Image;
		}
		// Three button states: locked shows the price and fish icon; equipped (the browsed index
		// equals PlayerPrefs "PlayerID") shows "Equipped"; any other unlocked character shows
		// "Equip".
		if (!Players[PlayerID].Unlocked)
		{
            BuyCharacterButtonText2.text = Players[PlayerID].Price.ToString();
            BuyCharacterButtonText.color = new Color(BuyCharacterButtonText.color.r, BuyCharacterButtonText.color.g, BuyCharacterButtonText.color.b, 0);
            BuyCharacterButtonText2.color = new Color(BuyCharacterButtonText.color.r, BuyCharacterButtonText.color.g, BuyCharacterButtonText.color.b, 1);
            fish.color = new Color(fish.color.r, fish.color.g, fish.color.b, 1);
        }
        else if (PlayerID == PlayerPrefs.GetInt("PlayerID",0))
		{
			BuyCharacterButtonText.color = new Color(BuyCharacterButtonText.color.r,BuyCharacterButtonText.color.g,BuyCharacterButtonText.color.b,1);
			BuyCharacterButtonText.text = "Equipped";
            BuyCharacterButtonText2.color = new Color(BuyCharacterButtonText.color.r, BuyCharacterButtonText.color.g, BuyCharacterButtonText.color.b, 0);
            fish.color = new Color(fish.color.r, fish.color.g, fish.color.b, 0);
        }
		else
		{
			BuyCharacterButtonText.color = new Color(BuyCharacterButtonText.color.r,BuyCharacterButtonText.color.g,BuyCharacterButtonText.color.b,1);
			BuyCharacterButtonText.text = "Equip";
            
            BuyCharacterButtonText2.color = new Color(BuyCharacterButtonText.color.r, BuyCharacterButtonText.color.g, BuyCharacterButtonText.color.b, 0);
            fish.color = new Color(fish.color.r, fish.color.g, fish.color.b, 0);
        }
		// Reloading the players makes a change of equipped character show up at once in
		// backgrounds, waves and sounds.
		LoadPlayers();
	}
	
	// It either buys the Player or Equip it
	public void PurchaseCharacter()
	{
		// Buying also equips the character: with 500 coins and a price of 300 the character is
		// unlocked, equipped and 200 coins remain. Too few coins plays the error sound and opens
		// addFishes.
		if (!Players[PlayerID].Unlocked)
		{
			if (PlayerPrefs.GetInt("Coins",0) >= Players[PlayerID].Price)
			{
				Players[PlayerID].Unlocked = true;
				PlayerPrefs.SetInt("PlayerUnlocked" + PlayerID, 1);
				PlayerPrefs.SetInt("PlayerID",PlayerID);
				PlaySound(AudioScript.UpgradeSound);
				PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins",0) - Players[PlayerID].Price);
				SetMenuScore();
				RefreshCharacterInfo();
			}
			else
			{
				PlaySound(AudioScript.ErrorSound);
                addFishes.SetActive(true);
            }
        }
        else if (PlayerID != PlayerPrefs.GetInt("PlayerID",0))
		{
			PlayerPrefs.SetInt("PlayerID",PlayerID);
			PlaySound(AudioScript.UpgradeSound);
			RefreshCharacterInfo();
		}
	}
	
	// Navigates LEFT in the Characters Menu
	public void CharactersNavigateLeft()
	{
		// Both navigation buttons stay inside 0 to Players.Length - 1 and play the error sound at
		// either end.
		if (PlayerID > 0)
		{
			PlayerID -= 1;
			PlaySound(AudioScript.ClickSound);
			RefreshCharacterInfo();
		}
		else
		{
			PlaySound(AudioScript.ErrorSound);
		}
	}
	
	// Navigates RIGHT in the Characters Menu
	public void CharactersNavigateRight()
	{
		if (PlayerID < Players.Length - 1)
		{
			PlayerID += 1;
			PlaySound(AudioScript.ClickSound);
			RefreshCharacterInfo();
		}
		else
		{
			PlaySound(AudioScript.ErrorSound);
		}
	}
	
	// Opens the Upgrades Menu
	public void OpenUpgradesMenu()
	{
        MenuID = 3;
		if (HomeMenu != null) { HomeMenu.gameObject.SetActive(false); }
        if (EndGameMenu != null) { EndGameMenu.gameObject.SetActive(false); }
		if (PauseMenu != null) { PauseMenu.gameObject.SetActive(false); }
        if (CharactersMenu != null) { CharactersMenu.gameObject.SetActive(false); }
        if (UpgradesMenu != null) { UpgradesMenu.gameObject.SetActive(true); }
        if (GoalsMenu != null) { GoalsMenu.gameObject.SetActive(false); }
        if (ChallengeMenu != null) { ChallengeMenu.gameObject.SetActive(false); }
        RefreshUpgradesInfo();
        if (BackButton != null) { BackButton.gameObject.SetActive(true); }
		PlaySound(AudioScript.ClickSound);
	}
	
    // Configures the Upgrade Buttons of all the Power-Ups
	public void SetUpgradeButtons()
	{
		int i;
		for (i = 0; i < Level.PowerUP.Length; i++)
        {
            // The loop counter is declared outside the loop, so each lambda needs its own copy in
            // ID; capturing i would make every button act on the last power-up.
            int ID = i;
            if (Level.PowerUP[i].UpgradeButton)
			{
				Level.PowerUP[i].UpgradeButton.onClick.AddListener(() =>
                {
                    UpgradePowerUP(ID);
                });
            }
        }
		RefreshUpgradesInfo();
	}
	
    // Configures the Upgrades Menu according to the Upgrade ID
    public void RefreshUpgradesInfo()
    {
        string Cad = "( )";
        int i, UpgradePrice;
        for (i = 0; i < Level.PowerUP.Length; i++)
        {
            // The duration is read from the "<Name>Time" key, which falls back to DefaultTime
            // until the first upgrade writes it.
            if (Level.PowerUP[i].LastAllGame) { Cad = " (whole run)"; }
            else          { Cad = " (" + PlayerPrefs.GetInt(Level.PowerUP[i].Name + "Time", Level.PowerUP[i].DefaultTime) + " seconds)"; }

            Level.PowerUP[i].MenuImage.sprite = Level.PowerUP[i].Icon;
            Level.PowerUP[i].UpgradeText.text = Level.PowerUP[i].Name + "(upgrade: " + PlayerPrefs.GetInt(Level.PowerUP[i].Name + "Level", 1) + "/" + Level.PowerUP[i].MaxLevel + "): " + Level.PowerUP[i].Description + Cad;

            if (Level.PowerUP[i].SpawnInGame)
            {
                Level.PowerUP[i].UpgradeText.text = Level.PowerUP[i].Name + "(upgrade: " + PlayerPrefs.GetInt(Level.PowerUP[i].Name + "Level", 1) + "/" + Level.PowerUP[i].MaxLevel + "): " + Level.PowerUP[i].Description + Cad;
				// Upgradable power-ups cost level × Price: at level 2 with a Price of 150 the next
				// upgrade costs 300. At MaxLevel the button reads "Full!".
				if (PlayerPrefs.GetInt(Level.PowerUP[i].Name + "Level", 1) < Level.PowerUP[i].MaxLevel)
				{
					UpgradePrice = PlayerPrefs.GetInt(Level.PowerUP[i].Name + "Level", 1) * Level.PowerUP[i].Price;
					Level.PowerUP[i].UpgradeButtonText.text = UpgradePrice.ToString();
				}
				else
				{
					Level.PowerUP[i].UpgradeButtonText.text = "Full!";
				}
            }
            else
            {
                // Consumable power-ups show how many the player owns (the "<Name>Amount" key) and
                // always cost the flat Price.
                Level.PowerUP[i].UpgradeText.text = Level.PowerUP[i].Name + "(single use: " + PlayerPrefs.GetInt(Level.PowerUP[i].Name + "Amount",0) + "): " + Level.PowerUP[i].Description + Cad;
                UpgradePrice = Level.PowerUP[i].Price;
                Level.PowerUP[i].UpgradeButtonText.text = UpgradePrice.ToString();
            }
        }
    }
    
    // Upgrade of an specific Power-Up
    public void UpgradePowerUP(int ID)
    {
        int UpgradePrice;
        // A power-up that spawns in game gains a level and its duration grows by TimeToAdd: with
        // DefaultTime 10 and TimeToAdd 2 it lasts 12 seconds after the first upgrade. At MaxLevel
        // a click does nothing, not even the error sound.
        if (Level.PowerUP[ID].SpawnInGame) 
		{
			if (PlayerPrefs.GetInt(Level.PowerUP[ID].Name + "Level", 1) < Level.PowerUP[ID].MaxLevel)
			{
				UpgradePrice = PlayerPrefs.GetInt(Level.PowerUP[ID].Name + "Level", 1) * Level.PowerUP[ID].Price;
				if (PlayerPrefs.GetInt("Coins", 0) >= UpgradePrice)
				{
					PlayerPrefs.SetInt(Level.PowerUP[ID].Name + "Level", PlayerPrefs.GetInt(Level.PowerUP[ID].Name + "Level", 1) + 1);
					PlayerPrefs.SetInt(Level.PowerUP[ID].Name + "Time", PlayerPrefs.GetInt(Level.PowerUP[ID].Name + "Time", Level.PowerUP[ID].DefaultTime) + Level.PowerUP[ID].TimeToAdd);
					PlaySound(AudioScript.UpgradeSound);
					PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - UpgradePrice);
					SetMenuScore();
					RefreshUpgradesInfo();
				}
				else
				{
					PlaySound(AudioScript.ErrorSound);                    
                    addFishes.SetActive(true);
                }
			}
        }
        else
        {
            // A consumable power-up is bought one unit at a time for its flat Price.
            UpgradePrice = Level.PowerUP[ID].Price;
            if (PlayerPrefs.GetInt("Coins",0) >= UpgradePrice)
            {
                PlayerPrefs.SetInt(Level.PowerUP[ID].Name + "Amount", PlayerPrefs.GetInt(Level.PowerUP[ID].Name + "Amount",0)+1);
                PlaySound(AudioScript.UpgradeSound);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins",0) - UpgradePrice);
                SetMenuScore();
                RefreshUpgradesInfo();
            }
            else
            {
                PlaySound(AudioScript.ErrorSound);
                addFishes.SetActive(true);
            } 
        }      
    }
    
    // Opens the Goals/Missions Menu
    public void OpenGoalsMenu()
	{
        MenuID = 4;
		if (HomeMenu != null) { HomeMenu.gameObject.SetActive(false); }
        if (EndGameMenu != null) { EndGameMenu.gameObject.SetActive(false); }
		if (PauseMenu != null) { PauseMenu.gameObject.SetActive(false); }
        if (CharactersMenu != null) { CharactersMenu.gameObject.SetActive(false); }
        if (UpgradesMenu != null) { UpgradesMenu.gameObject.SetActive(false); }
        if (GoalsMenu != null) { GoalsMenu.gameObject.SetActive(true); }
        if (ChallengeMenu != null) { ChallengeMenu.gameObject.SetActive(false); }
        RefreshMissions();
        if (BackButton != null) { BackButton.gameObject.SetActive(true); }
		PlaySound(AudioScript.ClickSound);
	}
	
    // Configures the Goals/Missions Buttons with its specific method
	public void SetMissionsButtons()
	{
		int i;
		// The goal count is fixed at three, matching the three MissionUI entries.
		for (i = 0; i < 3; i++)
        {
            int ID = i;
            if (MissionUI[i].MissionButton)
			{
				MissionUI[i].MissionButton.onClick.AddListener(() =>
                {
                    UnlockMission(ID);
                });
            }
        }	
	}
	
    // Configures the current Goals/Missions
	public void RefreshMissions()
	{
		int i, UpgradesNotifications;
		if (LevelInfo != null) { LevelInfo.text = "Level: " + PlayerPrefs.GetInt("Level",1);	 } // Shows the current mission (level)
		
        // UpgradesNotifications counts how many Goals where accomplished
		UpgradesNotifications = 0;
		// Any goal still locked sets UpgradesNotifications to 1; if it is still 0 after the loop,
		// every goal is done and the mission is completed below.
		for (i = 0; i < 3; i++)
        {
			if (Manager.Missions[Manager.MissionID].Goal[i].Unlocked)
			{
				MissionUI[i].MissionButtonText.text = String.Empty;
                missioncheck[i].SetActive(true);
                fishicon[i].SetActive(false);
            }
			else
			{
				UpgradesNotifications = 1;
                MissionUI[i].MissionButtonText.text = Manager.MissionUnlockPrice.ToString();
                missioncheck[i].SetActive(false);
                fishicon[i].SetActive(true);
            }
			
			// Each non-zero goal field overwrites the description in this order, so if several are
			// set the last one wins. Locked goals also show progress from PlayerPrefs, for example
			// "Score a total of 5000 points: 1200/5000".
			if (!Manager.Missions[Manager.MissionID].Goal[i].Unlocked)
			{
				if (Manager.Missions[Manager.MissionID].Goal[i].OneDistance != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Score " + Manager.Missions[Manager.MissionID].Goal[i].OneDistance + " points in one game."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].TotalDistance != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Score a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalDistance + " points: " + PlayerPrefs.GetInt("MissionTotalDistance",0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].TotalDistance; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].OneCoins != 0)    
				{ 
					MissionUI[i].MissionDescription.text = "Collect " + Manager.Missions[Manager.MissionID].Goal[i].OneCoins + " stars in one game."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].TotalCoins != 0)  
				{ 
					MissionUI[i].MissionDescription.text = "Collect a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalCoins + " stars: " + PlayerPrefs.GetInt("MissionTotalCoins",0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].TotalCoins; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].OnePowerUPs != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Use " + Manager.Missions[Manager.MissionID].Goal[i].OnePowerUPs + " Power-UPs in one game."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Use a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs + " Power-UPs: " + PlayerPrefs.GetInt("MissionTotalPowerUPs",0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].UsePowerUP != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Use the " + Manager.Missions[Manager.MissionID].Goal[i].PowerUPName + " power-up " + Manager.Missions[Manager.MissionID].Goal[i].UsePowerUP + " time(s): " + PlayerPrefs.GetInt("MissionUse" + Manager.Missions[Manager.MissionID].Goal[i].PowerUPName,0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].UsePowerUP; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].BlankScore != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Score " + Manager.Missions[Manager.MissionID].Goal[i].BlankScore + " points without collecting stars: " + PlayerPrefs.GetInt("MissionBlankScore",0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].BlankScore; 
				}	
				if (Manager.Missions[Manager.MissionID].Goal[i].PlayGames != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Play a total of " + Manager.Missions[Manager.MissionID].Goal[i].PlayGames + " games: " + PlayerPrefs.GetInt("MissionPlayGames",0) + "/" + Manager.Missions[Manager.MissionID].Goal[i].PlayGames; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].BeatScore != 0)   
				{ 
					MissionUI[i].MissionDescription.text = "Beat your own best score: " +  PlayerPrefs.GetInt("HighScore",0); 
				}
			}
			else if (Manager.Missions[Manager.MissionID].Goal[i].Unlocked)
			{
				// Completed goals get the same wording without the progress counter.
				if (Manager.Missions[Manager.MissionID].Goal[i].OneDistance != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Score " + Manager.Missions[Manager.MissionID].Goal[i].OneDistance + " points in one game."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].TotalDistance != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Score a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalDistance + " points."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].OneCoins != 0)    
				{ 
					MissionUI[i].MissionDescription.text = "Collect " + Manager.Missions[Manager.MissionID].Goal[i].OneCoins + " stars in one game."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].TotalCoins != 0)  
				{ 
					MissionUI[i].MissionDescription.text = "Collect a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalCoins + " stars."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].OnePowerUPs != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Use " + Manager.Missions[Manager.MissionID].Goal[i].OnePowerUPs + " Power-UPs in one game."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Use a total of " + Manager.Missions[Manager.MissionID].Goal[i].TotalPowerUPs + " Power-UPs."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].UsePowerUP != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Use the " + Manager.Missions[Manager.MissionID].Goal[i].PowerUPName + " power-up " + Manager.Missions[Manager.MissionID].Goal[i].UsePowerUP + " time(s)."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].BlankScore != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Score " + Manager.Missions[Manager.MissionID].Goal[i].BlankScore + " points without collecting stars."; 
				}	
				if (Manager.Missions[Manager.MissionID].Goal[i].PlayGames != 0) 
				{ 
					MissionUI[i].MissionDescription.text = "Play a total of " + Manager.Missions[Manager.MissionID].Goal[i].PlayGames + " games."; 
				}
				if (Manager.Missions[Manager.MissionID].Goal[i].BeatScore != 0)   
				{ 
					MissionUI[i].MissionDescription.text = "Beat your own best score."; 
				}
			}
        }
		
		// If all the Goals are accomplished, update the Missions File
		if (UpgradesNotifications == 0)
		{
			// On completion the mission is stored as unlocked, the level goes up by one and all
			// cumulative mission counters go back to 0, including each power-up's use count
			// through Level.ResetPowerUPMissions.
			Manager.Missions[Manager.MissionID].Unlocked = true;
			PlayerPrefs.SetInt("MissionUnlocked" + Manager.MissionID, 1);
			PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level",1) + 1);
			PlayerPrefs.SetInt("MissionTotalDistance", 0);
            PlayerPrefs.SetInt("MissionTotalCoins", 0);
            PlayerPrefs.SetInt("MissionTotalPowerUPs", 0);
            Level.ResetPowerUPMissions();
            PlayerPrefs.SetInt("MissionBlankScore", 0);
			PlayerPrefs.SetInt("MissionPlayGames", 0);
			// The next flag makes the first mission that is still locked the new current one.
			bool next = false;
            for (i = 0; i < Manager.Missions.Length; i++)
            {
				if (!Manager.Missions[i].Unlocked && !next)
				{
					Manager.MissionID = i;
					next = true;
				}
			} 
			
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + Manager.MissionsReward);
			// During a run the menu coin text is not redrawn here.
			if (!Controller.IsRunning) { SetMenuScore(); }
			LevelUPMsg = true;
			
			// Once the last mission of the array is unlocked, MissionStage goes up and
			// Manager.UnlockMissions is called. Both branches call RefreshMissions again, which
			// repeats this completion step for as long as the new current mission has no locked
			// goal.
			if (Manager.Missions[Manager.Missions.Length - 1].Unlocked)
			{
				PlayerPrefs.SetInt("MissionStage", PlayerPrefs.GetInt("MissionStage",1) + 1);
				Manager.UnlockMissions();
				RefreshMissions();
			}
			else
			{
				RefreshMissions();
			}
			UpgradesNotifications = 1;
		}
	}
	
    // Unlocks a specific Goal/Mission
	public void UnlockMission(int ID)
	{
		// Pays MissionUnlockPrice to mark one goal as done. It fails, with the error sound and
		// addFishes, both when coins are short and when the goal is already done.
		if (PlayerPrefs.GetInt("Coins",0) >= Manager.MissionUnlockPrice && !Manager.Missions[Manager.MissionID].Goal[ID].Unlocked)
        {
			Manager.Missions[Manager.MissionID].Goal[ID].Unlocked = true;
			// The cumulative counters are set to their targets, so the progress text reads
			// complete, for example 5000/5000.
			if (Manager.Missions[Manager.MissionID].Goal[ID].TotalDistance != 0)  { PlayerPrefs.SetInt("MissionTotalDistance",Manager.Missions[Manager.MissionID].Goal[ID].TotalDistance); }
			if (Manager.Missions[Manager.MissionID].Goal[ID].TotalCoins != 0)     { PlayerPrefs.SetInt("MissionTotalCoins",Manager.Missions[Manager.MissionID].Goal[ID].TotalCoins); }
			if (Manager.Missions[Manager.MissionID].Goal[ID].TotalPowerUPs != 0)  { PlayerPrefs.SetInt("MissionTotalPowerUPs",Manager.Missions[Manager.MissionID].Goal[ID].TotalPowerUPs); }
			if (Manager.Missions[Manager.MissionID].Goal[ID].UsePowerUP != 0)     { PlayerPrefs.SetInt("MissionUse" + Manager.Missions[Manager.MissionID].Goal[ID].PowerUPName,Manager.Missions[Manager.MissionID].Goal[ID].UsePowerUP); }
			if (Manager.Missions[Manager.MissionID].Goal[ID].BlankScore != 0)     { PlayerPrefs.SetInt("MissionBlankScore",Manager.Missions[Manager.MissionID].Goal[ID].BlankScore); }
			if (Manager.Missions[Manager.MissionID].Goal[ID].PlayGames != 0)      { PlayerPrefs.SetInt("MissionPlayGames",Manager.Missions[Manager.MissionID].Goal[ID].PlayGames); }
			// The key is built from the goal's position starting at 1 and the mission index: goal
			// 0 of mission 2 writes "Mission1Goal2".
			PlayerPrefs.SetInt("Mission" + (ID+1) + "Goal" + Manager.MissionID,1);
			PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins",0) - Manager.MissionUnlockPrice);
			if (!Controller.IsRunning) { SetMenuScore(); }
			PlaySound(AudioScript.ClickSound);
			// Refreshing at this point completes the whole mission if this was the last open goal.
			RefreshMissions();
        }
        else
        {
			PlaySound(AudioScript.ErrorSound);
            addFishes.SetActive(true);
        }
	}
	
	// Opens the Daily Challenge Menu
	public void OpenDailyChallengeMenu()
	{
        MenuID = 5;
		if (HomeMenu != null) { HomeMenu.gameObject.SetActive(false); }
        if (EndGameMenu != null) { EndGameMenu.gameObject.SetActive(false); }
		if (PauseMenu != null) { PauseMenu.gameObject.SetActive(false); }
        if (CharactersMenu != null) { CharactersMenu.gameObject.SetActive(false); }
        if (UpgradesMenu != null) { UpgradesMenu.gameObject.SetActive(false); }
        if (GoalsMenu != null) { GoalsMenu.gameObject.SetActive(false); }
        if (ChallengeMenu != null) { ChallengeMenu.gameObject.SetActive(true); }
        RefreshDailyChallengeUI();
        if (BackButton != null) { BackButton.gameObject.SetActive(true); }
		PlaySound(AudioScript.ClickSound);
	}
	
    // Configures the current Daily Challenge
	public void RefreshDailyChallengeUI()
	{
		string Cad;
		// Builds status text such as "Day 3: 2/3 - Collect daily items!"; a count of 3 or more
		// switches to the finished wording.
		if (PlayerPrefs.GetInt("ChallengeItems",0) >= 3)
		{
			Cad = " - All daily items found!";
		}
		else
		{
			Cad = " - Collect daily items!";
		}
		ChallengeStatusText.text = "Day " + PlayerPrefs.GetInt("ChallengeDay",1) + ": " + PlayerPrefs.GetInt("ChallengeItems",0) + "/3" + Cad;
		// Collected items get full alpha and the rest 0.5; a count above 3 matches none of these
		// branches and the icons keep their previous alpha.
		if (PlayerPrefs.GetInt("ChallengeItems",0) == 0)
		{
			ChallengeItem1UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,0.5f);
			ChallengeItem2UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,0.5f);
			ChallengeItem3UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,0.5f);
		}
		if (PlayerPrefs.GetInt("ChallengeItems",0) == 1)
		{
			ChallengeItem1UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,1);
			ChallengeItem2UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,0.5f);
			ChallengeItem3UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,0.5f);
		}
		if (PlayerPrefs.GetInt("ChallengeItems",0) == 2)
		{
			ChallengeItem1UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,1);
			ChallengeItem2UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,1);
			ChallengeItem3UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,0.5f);
		}
		if (PlayerPrefs.GetInt("ChallengeItems",0) == 3)
		{
			ChallengeItem1UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,1);
			ChallengeItem2UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,1);
			ChallengeItem3UI.color = new Color(ChallengeItem1UI.color.r,ChallengeItem1UI.color.g,ChallengeItem1UI.color.b,1);
		}
	}
	
	// Method configured in the Play Button (in the Inspector)
	public void Play()
	{
		// LoadCharacter runs first; then the countdown is armed, every menu and HUD element is
		// hidden, the consumable buttons are reset, and the player is placed by StartGame.
		Level.LoadCharacter();
		Controller.CountDown = CountDownTimer;
		CountDownText.gameObject.SetActive(true);
		if (AudioScript.CountDownSound != null) { PlaySound(AudioScript.CountDownSound); }
        MainMenu = false;
        MenuID = 0;
        if (HomeMenu != null) { HomeMenu.gameObject.SetActive(false); }
        if (EndGameMenu != null) { EndGameMenu.gameObject.SetActive(false); }
        if (PauseMenu != null) { PauseMenu.gameObject.SetActive(false); }
        if (CharactersMenu != null) { CharactersMenu.gameObject.SetActive(false); }
        if (UpgradesMenu != null) { UpgradesMenu.gameObject.SetActive(false); }
        if (GoalsMenu != null) { GoalsMenu.gameObject.SetActive(false); }
        if (ChallengeMenu != null) { ChallengeMenu.gameObject.SetActive(false); }
        if (PauseButton != null) { PauseButton.gameObject.SetActive(false); }
        // The run's coin text starts at "0", and OpenGameMenu shows it later.
        CoinsInfo.text = "0";
        CoinsInfo.gameObject.SetActive(false);
        ScoreInfo.gameObject.SetActive(false);
        BackButton.gameObject.SetActive(false);
        SoundImage.transform.parent.gameObject.SetActive(false);
        MusicImage.transform.parent.gameObject.SetActive(false);
        int i;
        for (i = 0; i < Level.UnSpawnablePowerUP.Length; i++)
        {
            Level.PowerUP[Level.UnSpawnablePowerUP[i]].ButtonY = Screen.height + Size;
            Level.PowerUP[Level.UnSpawnablePowerUP[i]].ButtonTimer = Level.PowerUP[Level.UnSpawnablePowerUP[i]].ButtonDisplayTime;
        }
        // The movement component is enabled only now, after the menus are gone and the countdown
        // is set.
        Controller.enabled = true;
        ShowingConsPowerUPs = false;
        LoadConsPowerUPs();
        StartGame();
	}

    // Loads the visuals of consumable Power-UPs
    public void LoadConsPowerUPs()
    {
        int i, LoadID;
        // Slot i always corresponds to UnSpawnablePowerUP[i]. A slot appears only when the player
        // owns at least one unit and the power-up has not been marked Used.
        for (i = 0; i < Level.UnSpawnablePowerUP.Length; i++)
        {
            LoadID = Level.UnSpawnablePowerUP[i];
            if (PlayerPrefs.GetInt(Level.PowerUP[LoadID].Name + "Amount", 0) > 0 && !Level.PowerUP[LoadID].Used)
            {
                // The slot index is copied so each listener keeps its own value. The listener is
                // added on every call, so each Play adds one more to the same button.
                int ID = i;
                if (ConsPowerUPsUI[i].ConsPowerUPButton)
                {
                    ConsPowerUPsUI[i].ConsPowerUPButton.gameObject.SetActive(true);
                    ConsPowerUPsUI[i].ConsPowerUPImage.sprite = Level.PowerUP[LoadID].Icon;
                    ConsPowerUPsUI[i].ConsPowerUPButton.onClick.AddListener(() =>
                    {
                        UseConsPowerUP(ID);
                    });
                }
                // Set even when the slot has no button, so Update can still hide the group later.
                ShowingConsPowerUPs = true;
            }
        }
    }

    // Use a consumable Power-Up
    public void UseConsPowerUP(int ID)
    {
        // ID is the slot index, which is turned into the power-up index through
        // UnSpawnablePowerUP.
        int UseID = Level.UnSpawnablePowerUP[ID];
        
        // One use counts toward the mission total, the all-time total and this power-up's mission
        // counter, and removes one owned unit.
        PlayerPrefs.SetInt("MissionTotalPowerUPs", PlayerPrefs.GetInt("MissionTotalPowerUPs", 0) + 1);
        PlayerPrefs.SetInt("TotalPowerUPs", PlayerPrefs.GetInt("TotalPowerUPs", 0) + 1);
        PlayerPrefs.SetInt("MissionUse" + Level.PowerUP[UseID].Name,PlayerPrefs.GetInt("MissionUse" + Level.PowerUP[UseID].Name,0)+1);
        PlayerPrefs.SetInt(Level.PowerUP[UseID].Name + "Amount",PlayerPrefs.GetInt(Level.PowerUP[UseID].Name + "Amount", 0) - 1);
        
        Level.EnablePowerUP(UseID);
        // Marking it Used keeps LoadConsPowerUPs from showing it again while the flag stays set.
        Level.PowerUP[UseID].Used = true;
        PlaySound(AudioScript.PowerUPSound);
        ConsPowerUPsUI[ID].ConsPowerUPButton.gameObject.SetActive(false);
    }

    // Hides a consumable Power-UP visual
    public void HideConsPowerUP()
    {
        int i;
        for (i = 0; i < ConsPowerUPsUI.Length; i++)
        {
            if (ConsPowerUPsUI[i].ConsPowerUPButton)
            {
                ConsPowerUPsUI[i].ConsPowerUPButton.gameObject.SetActive(false);
            }
        }
    }
    
    // Opens the Game Menu when a player is running
    public void OpenGameMenu()
    {
        if (PauseButton != null) { PauseButton.gameObject.SetActive(true); }
        CoinsInfo.gameObject.SetActive(true);
        ScoreInfo.gameObject.SetActive(true);
    }
    
    // Determines the Revive Price and opens the Loosing Menu
    public void OpenLoosingMenu()
    {
        if (LoosingMenu != null) { LoosingMenu.gameObject.SetActive(true); }
        // Random.Range with integers excludes the upper bound, so the roll is 1 to 9. 7 to 9 runs
        // only the coin branch, 1 to 4 only the ad branch, and 5 or 6 runs both with the ad branch
        // last, so the ad revive is offered on six of the nine rolls.
        int adsRandom = UnityEngine.Random.Range(1, 10);
        Debug.Log("adsRandom= " + adsRandom);
        if (adsRandom >= 5)
        {
            // The result is stored in PlayerPrefs "adsRandomCheck", which Revive and
            // ShowRewardedAd read later to decide how the revive is paid.
            PlayerPrefs.SetInt("adsRandomCheck", 0);
            revivebt_coin.SetActive(true);
            revivebt_ads.SetActive(false);
        }
        if (adsRandom <= 6)
        {
            PlayerPrefs.SetInt("adsRandomCheck", 1);
            revivebt_coin.SetActive(false);
            revivebt_ads.SetActive(true);
        }
        Debug.Log("adsRandomCheck= " + PlayerPrefs.GetInt("adsRandomCheck",0));

        if (PauseButton != null) { PauseButton.gameObject.SetActive(false); }
        CoinsInfo.gameObject.SetActive(false);
        ScoreInfo.gameObject.SetActive(false);
        // The price is shown even when the ad revive button is the visible one.
        int RevivingPrice = Controller.TimesToRevive * RevivePrice;
        if (ReviveInfo != null) { ReviveInfo.text = RevivingPrice.ToString(); }
        if (MissionNotification != null) { MissionNotification.gameObject.SetActive(false); }
    }

    public void Revive()
    {
        // Does nothing unless the controller is in the losing state; the ad path (adsRandomCheck
        // 1) needs no coins, while the coin path needs at least TimesToRevive × RevivePrice.
        thanks.SetActive(false);
        if (Controller.IsLoosing)
        {
            int RevivingPrice = Controller.TimesToRevive * RevivePrice;
            if (PlayerPrefs.GetInt("adsRandomCheck", 0) == 1 || PlayerPrefs.GetInt("Coins", 0) >= RevivingPrice)
            {
                // Only the run-and-jump control mode gets its body switched back to dynamic
                // physics.
                if (Controller.GameControl == PlayerMovement.GameControls.RunAndJump)
                {
                    Controller.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
                }

                Controller.Reviving = true;
                if (Controller.Animate)
                {
                    Controller.animator.SetBool("Dead", false);
                    Controller.animator.SetBool("Idle", true);
                    Controller.animator.SetBool("GoingUP", false);
                    Controller.animator.SetBool("GoingDown", false);
                }
                // The collider and sprite go back to a live, visible state before play resumes.
                Controller.gameObject.GetComponent<Collider2D>().isTrigger = false;
                Controller.gameObject.GetComponent<SpriteRenderer>().enabled = true;
                // The next wave is placed WaveSpace ahead of the camera and the existing obstacles
                // are destroyed, so the player does not come back inside them.
                Level.LastX = Camera.main.transform.position.x + Level.WaveSpace;
                Controller.DestroyObstacles();
                Controller.IsLoosing = false;
                // IsRunning is cleared and the short revive countdown is armed, so play restarts
                // through the countdown.
                Controller.IsRunning = false;
                Controller.CountDown = ReviveCountDownTimer;
                // The coin path deducts the price and the ad path grants 500 coins; both double
                // TimesToRevive, so a first revive at 100 makes the next cost 200.
                if (PlayerPrefs.GetInt("adsRandomCheck", 0) == 0)
                {
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) - RevivingPrice);
                    Controller.TimesToRevive = Controller.TimesToRevive * 2;
                }

                if (PlayerPrefs.GetInt("adsRandomCheck", 0) == 1)
                {
                    PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);
                    Controller.TimesToRevive = Controller.TimesToRevive * 2;
                }
                 if (LoosingMenu != null) { LoosingMenu.gameObject.SetActive(false); }
            }
        }
    }
    
    // Method configured in the No Button (in the Inspector) at the Loosing Screen
    public void SkipRevive()
    {
        if (Controller.IsLoosing)
        {
            Controller.DestroyObstacles();
            // The interstitial loaded in Start or RestartGame is shown as the run ends.
            interstitial.Show();
            // A score above the stored best becomes the new HighScore and raises the flags the end
            // screen and sounds check.
            if (PlayerPrefs.GetInt("HighScore",0) < Controller.Score) 
			{ 
				PlayerPrefs.SetInt("HighScore", Controller.Score);
				Controller.NewHighScore = true;
				Controller.AnnounceScore = true;
			}
			
			if (Controller.NewHighScore || Controller.LevelingUP || Controller.ChallengeFinished)
			{
				if (AudioScript.HighScoreSound != null) { PlaySound(AudioScript.HighScoreSound); }
			}
			else
			{
				PlaySound(AudioScript.ObstacleSound);
			}

			// The controller is moved from losing to lost; the blank-score counter is reset and
			// PlayerPrefs flushed to disk before the end menu opens.
			Controller.LoosingCountDown = -1;
			Controller.IsLoosing = false;
			Controller.IsRunning = false;
			Controller.Lost = true;
            MenuID = 1;
            PlayerPrefs.SetInt("MissionBlankScore", 0);
			PlayerPrefs.Save();
			OpenEndGameMenu();
		}
	}
	
	// Opens the End Game Menu when a player lost
	public void OpenEndGameMenu()
	{
        if (MissionNotification != null) { MissionNotification.gameObject.SetActive(false); }
        if (LoosingMenu != null) { LoosingMenu.gameObject.SetActive(false); }
        if (PauseButton != null) { PauseButton.gameObject.SetActive(false); }
        if (EndGameMenu != null) { EndGameMenu.gameObject.SetActive(true); }
        CoinsInfo.gameObject.SetActive(true);
        ScoreInfo.gameObject.SetActive(true);
        SoundImage.transform.parent.gameObject.SetActive(true);
        MusicImage.transform.parent.gameObject.SetActive(true);
        RefreshMissions();
        RefreshDailyChallengeUI();
        SetMenuScore();

        // Shows all the recently acconplished missions
		if (EndGameInfo != null)
		{
			// Built from scratch each time: the score, the fish count, then a level-up line and a
			// challenge line when the controller raised those flags.
			EndGameInfo.text = String.Empty;
			
			if (Controller.NewHighScore) 
			{ 
				EndGameInfo.text += "Your Score: " + Controller.Score.ToString(); 
			}
			else 
			{ 
				EndGameInfo.text += "Your Score: " + Controller.Score.ToString(); 
			}
			EndGameInfo.text += "\nFishes: " + Controller.Coins.ToString();
			
			if (Controller.LevelUP) 
			{
				EndGameInfo.text += "\nLevel up: " + PlayerPrefs.GetInt("Level",1) + " - Reward: " + Manager.MissionsReward.ToString() + " coins.";
			}
			if (Controller.ChallengeFinished)
			{
				EndGameInfo.text += "\nChallenge completed: Day " + PlayerPrefs.GetInt("ChallengeDay",1) + " - " + Controller.ChallengeMsg.text;
			}
		}
    }
    
	// Configures the UI while in pause
    public void Pause()
    {
        // Only the controller's flag and animator change here; the sound and music toggles become
        // reachable only while paused.
        Controller.IsPaused = true;
        if (Controller.Animate)
        {
            Controller.animator.SetBool("Idle", true);
            Controller.animator.SetBool("GoingUP", false);
            Controller.animator.SetBool("GoingDown", false);
        }
        PauseButton.gameObject.SetActive(false);
        SoundImage.transform.parent.gameObject.SetActive(true);
        MusicImage.transform.parent.gameObject.SetActive(true);
        PauseMenu.gameObject.SetActive(true);
        if (MissionNotification != null) { MissionNotification.gameObject.SetActive(false); }
        PlaySound(AudioScript.ClickSound);
    }

    // Configures the UI when UNPAUSED
    public void ResumeGame()
    {
        Controller.IsPaused = false;
        PauseMenu.gameObject.SetActive(false);
        PauseButton.gameObject.SetActive(true);
        SoundImage.transform.parent.gameObject.SetActive(false);
        MusicImage.transform.parent.gameObject.SetActive(false);
        PlaySound(AudioScript.ClickSound);
    }

    ///
    /// Restart (Reiniciar) el juego
    /// 

    // Method configured in the  Button (in the Inspector)
    public void RestartGame()
    {
        //This will restart the all games (Reinicia todo el juego).
        
        interstitial = new InterstitialAd(interstitialId);
        // A new interstitial is requested before the reload, as in Start.
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);

        // The flag makes the reloaded scene's Start go straight into a run.
        PlayerPrefs.SetInt("AutoPlay", 1);
        Application.LoadLevel(Application.loadedLevel);
    }

    // Hides and destroys the banner
    public void OnDestroy()
    {
        // Scene reloads from RestartGame and BackToMainMenu destroy this component, and the next
        // Start creates a new banner, so the old one has to be hidden and released here.
        if(bannerView!=null)
        {
            bannerView.Hide();
            bannerView.Destroy();
            Debug.Log("ads detroyed");
        }
    }
    
    // Method configured in the MainMenu Button (in the Inspector)
    public void BackToMainMenu()
    {
        // Reloading without setting AutoPlay makes the new Start open the main menu.
        Application.LoadLevel(Application.loadedLevel);
    }

    // It plays a sound using the AudioManager
    private void PlaySound(AudioClip Sound)
    {
        // Effects are played as one-shots on the manager's AudioSource, so they overlap the music
        // instead of replacing its clip.
        if (AudioScript.IsSoundON) { AudioScript.gameObject.GetComponent<AudioSource>().PlayOneShot(Sound); }
    }

    /// ///////////////////
    /// Plugin for Unity Ads
    /// ///////////////////
    
    //Public Callback for the RewardedAd button
    public void ShowRewardedAd()
    {
        //Activate the Revive Function if the adsRandom variable is equal to zero
        if (PlayerPrefs.GetInt("adsRandomCheck",0) == 0)
        {
            // On the coin path the revive button calls Revive directly and no ad is shown.
            Revive();
        }
        //Check if the ad is ready
        if (PlayerPrefs.GetInt("adsRandomCheck", 0) == 1 && Advertisement.IsReady("rewardedVideo"))
        {
            // On the ad path the ad is shown only if the "rewardedVideo" placement is ready;
            // otherwise the click does nothing.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    public void ShowRewardedAd2()
    {
        //Check if the ad is ready
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // Rewarded ad that tops up coins; it too does nothing unless the placement is ready.
            var options = new ShowOptions { resultCallback = HandleShowResult2 };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    //Handle the 3 different results of the Call to the new AdsRewarded 
    private void HandleShowResult(ShowResult result)
    {
        // Every result, including a skip or a failure, only shows the thanks panel; Revive then
        // hides it again.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");

                thanks.SetActive(true);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                thanks.SetActive(true);

                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                thanks.SetActive(true);

                break;
        }
    }
    private void HandleShowResult2(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                // All three results grant 500 coins, save at once, swap addFishes for thanks2 and
                // call Back, which returns to the pause or end menu during a run and to the main
                // menu otherwise.
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);
                PlayerPrefs.Save();
                addFishes.SetActive(false);
                thanks2.SetActive(true);
                Back();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);
                PlayerPrefs.Save();
         addFishes.SetActive(false);
                thanks2.SetActive(true);
                Back();

                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 500);
                PlayerPrefs.Save();
                addFishes.SetActive(false);
                thanks2.SetActive(true);
                Back();

                break;
        }
    }
}
