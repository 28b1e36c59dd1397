using UnityEngine;
using UnityEngine.UI;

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
    [HideInInspector] public LevelManager Level;

    // Finds the Level
    void Start()
    {
        Level = FindObjectOfType(typeof(LevelManager)) as LevelManager;
    }

    // Sends the waves on screen back to the pool
    public void DestroyObstacles()
    {
        int i;
        for (i = 0; i < Level.Pool.Length; i++)
        {
            Level.Pool[i].SetActive(false);
        }
    }
}
