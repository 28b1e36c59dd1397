/*
 * Moves the player right at a fixed speed, shifts the main camera by the same step, and turns the
 * whole distance run into the score. Each frame Update runs one phase: a countdown before the run,
 * the run itself, or a countdown after a loss. While running, trigger contacts collect coins,
 * power-ups and daily challenge items, or end the run on an obstacle. Goal and challenge counters
 * live in PlayerPrefs, so they outlast a game. All interface, audio and level work goes through
 * the UIManager that Start finds, which must exist before Update or a trigger uses it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PlayerMovement:MonoBehaviour
{
    // It is advisable to keep the Public Variables in the same order as they appear in the Inspector.
    public enum GameControls { RunAndJump }
    public GameControls GameControl;
    public bool Animate;
    public Animator animator;
    public Text MissionMsg;         // The last Goal accomplished in this game
    public Text ChallengeMsg;       // The reward of the Daily Challenge
    public float Speed = 5;

    /// <summary>
    /// Update checks CountDown first, so a positive CountDown holds the countdown phase even when
    /// IsRunning is true; IsLoosing is only looked at when neither applies.
    /// </summary>
    [HideInInspector] public float CountDown;
    [HideInInspector] public float LoosingCountDown;
    [HideInInspector] public bool IsRunning;
    [HideInInspector] public bool IsPaused;
    [HideInInspector] public bool IsLoosing;
    [HideInInspector] public bool Lost;
    [HideInInspector] public bool GoingDown;
    [HideInInspector] public bool Reviving;
    [HideInInspector] public bool NewHighScore;
    [HideInInspector] public bool AnnounceScore;
    [HideInInspector] public bool LevelingUP;      // A Goal was accomplished in this game
    [HideInInspector] public bool LevelUP;         // The third Goal was accomplished in this game
    [HideInInspector] public bool ChallengeFinished;
    [HideInInspector] public int TimesToRevive = 1;
    [HideInInspector] public int Score;
    [HideInInspector] public int Coins;
    [HideInInspector] public UIManager UI;
    /// <summary>
    /// Kept as a float so that fractions of a unit add up across frames; Score is always its whole
    /// part.
    /// </summary>
    private float Distance;         // The whole distance run in this game

    // Finds the UIManager
    void Start()
    {
        UI = FindObjectOfType(typeof(UIManager)) as UIManager;
    }

    // Counts down before running, runs, and counts down while loosing
    void Update()
    {
        // While paused, no timer counts down and nothing moves.
        if (IsPaused)
        {
            return;
        }
        if (CountDown > 0)
        {
            CountDown -= Time.deltaTime;
            // The run starts on the frame the count reaches zero or below. A countdown after a
            // revive plays the revive sound instead of counting a new game.
            if (CountDown <= 0)
            {
                IsRunning = true;
                if (Reviving)
                {
                    PlaySound(UI.AudioScript.ReviveSound);
                    Reviving = false;
                }
                else
                {
                    PlayerPrefs.SetInt("MissionPlayGames", PlayerPrefs.GetInt("MissionPlayGames", 0) + 1);
                }
                UI.CountDownText.gameObject.SetActive(false);
                UI.OpenGameMenu();
            }
        }
        else if (IsRunning)
        {
            float Step = Speed * Time.deltaTime;
            transform.position = new Vector3(transform.position.x + Step, transform.position.y, transform.position.z);
            // The camera moves by the same step, so the player keeps its place on screen.
            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x + Step, Camera.main.transform.position.y, Camera.main.transform.position.z);
            Distance += Step;
            // Gained is the number of whole units completed this frame. For example, if Distance
            // goes from 12.9 to 13.2 while Score is 12, Gained is 1 and Score becomes 13. On most
            // frames it is 0, so the mission total grows exactly as the score does.
            int Gained = (int)Distance - Score;
            Score += Gained;
            PlayerPrefs.SetInt("MissionTotalDistance", PlayerPrefs.GetInt("MissionTotalDistance", 0) + Gained);
            // While no coin has been taken this game, this key follows the score. It therefore
            // keeps the score reached before the first coin, and it overwrites the value from any
            // earlier game.
            if (Coins == 0)
            {
                PlayerPrefs.SetInt("MissionBlankScore", Score);
            }
            UI.ScoreInfo.text = Score.ToString();
            UI.CoinsInfo.text = Coins.ToString();
        }
        else if (IsLoosing)
        {
            // Once the time to decide on a revive runs out, SkipRevive is called. It is called
            // again on every later frame until something clears IsLoosing or restarts the
            // countdown.
            LoosingCountDown -= Time.deltaTime;
            if (LoosingCountDown <= 0)
            {
                UI.SkipRevive();
            }
        }
    }

    // Collects the stars, Power-UPs and daily items that the player touches, and looses on an obstacle
    void OnTriggerEnter2D(Collider2D Other)
    {
        // Contacts during a countdown or after a loss are ignored.
        if (!IsRunning)
        {
            return;
        }
        GameObject Item = Other.gameObject;
        if (Item.CompareTag("Coin"))
        {
            Coins++;
            // Coins counts this game only; the Coins preference is the saved total, which the
            // challenge reward also adds to.
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + 1);
            PlayerPrefs.SetInt("MissionTotalCoins", PlayerPrefs.GetInt("MissionTotalCoins", 0) + 1);
            PlaySound(UI.AudioScript.CoinSound);
            Item.SetActive(false);
        }
        else if (Item.CompareTag("PowerUP"))
        {
            int i;
            // Power-ups are matched by the touched object's name. The loop does not stop at a
            // match, so every entry with that name is enabled. A name with no match still counts
            // toward the totals below.
            for (i = 0; i < UI.Level.PowerUP.Length; i++)
            {
                if (UI.Level.PowerUP[i].Name == Item.name)
                {
                    UI.Level.EnablePowerUP(i);
                }
            }
            PlayerPrefs.SetInt("MissionTotalPowerUPs", PlayerPrefs.GetInt("MissionTotalPowerUPs", 0) + 1);
            PlayerPrefs.SetInt("TotalPowerUPs", PlayerPrefs.GetInt("TotalPowerUPs", 0) + 1);
            PlayerPrefs.SetInt("MissionUse" + Item.name, PlayerPrefs.GetInt("MissionUse" + Item.name, 0) + 1);
            PlaySound(UI.AudioScript.PowerUPSound);
            Item.SetActive(false);
        }
        else if (Item.CompareTag("ChallengeItem") && PlayerPrefs.GetInt("ChallengeON", 1) == 1)
        {
            PlayerPrefs.SetInt("ChallengeItems", PlayerPrefs.GetInt("ChallengeItems", 0) + 1);
            Item.SetActive(false);
            // The item count is kept across games, and only reaching exactly 3 pays out.
            // ChallengeON is then set to 0, so no later items are counted.
            if (PlayerPrefs.GetInt("ChallengeItems", 0) == 3)
            {
                DateTime Tomorrow = DateTime.Now.AddDays(1);
                // The reward scales with the day count: ChallengeRewardDay 2 with a
                // ChallengeReward of 50 pays 100 coins.
                int Reward = PlayerPrefs.GetInt("ChallengeRewardDay", 1) * UI.Manager.ChallengeReward;
                PlayerPrefs.SetInt("ChallengeON", 0);
                // Tomorrow's local date is stored as three separate parts.
                PlayerPrefs.SetInt("ChallengeNextDateDay", Tomorrow.Day);
                PlayerPrefs.SetInt("ChallengeNextDateMonth", Tomorrow.Month);
                PlayerPrefs.SetInt("ChallengeNextDateYear", Tomorrow.Year);
                PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins", 0) + Reward);
                ChallengeFinished = true;
                ChallengeMsg.text = "Reward: " + Reward + " coins.";
            }
        }
        else if (Item.CompareTag("Obstacle"))
        {
            IsRunning = false;
            IsLoosing = true;
            LoosingCountDown = UI.LoosingCountDownTimer;
            if (GameControl == GameControls.RunAndJump)
            {
                // A kinematic body is no longer moved by physics. Together with the trigger
                // collider and the hidden sprite, this leaves the player still and invisible while
                // the losing menu decides on a revive.
                GetComponent<Rigidbody2D>().isKinematic = true;
            }
            GetComponent<Collider2D>().isTrigger = true;
            GetComponent<SpriteRenderer>().enabled = false;
            if (Animate)
            {
                animator.SetBool("Dead", true);
            }
            PlaySound(UI.AudioScript.DeathSound);
            UI.OpenLoosingMenu();
        }
    }

    // It plays a sound using the AudioManager
    private void PlaySound(AudioClip Sound)
    {
        // Sounds play only when the sound setting is on; PlayOneShot lets clips overlap on the one
        // source.
        if (UI.AudioScript.IsSoundON) { UI.AudioScript.GetComponent<AudioSource>().PlayOneShot(Sound); }
    }

    // Sends the waves on screen back to the pool
    public void DestroyObstacles()
    {
        int i;
        // Pooled objects are deactivated, not destroyed, so the level can reuse them.
        for (i = 0; i < UI.Level.Pool.Length; i++)
        {
            UI.Level.Pool[i].SetActive(false);
        }
    }
}
