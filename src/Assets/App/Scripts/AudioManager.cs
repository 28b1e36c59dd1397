using UnityEngine;

public class AudioManager:MonoBehaviour
{
    // It is advisable to keep the Public Variables in the same order as they appear in the Inspector.
    public AudioClip Music;
    public AudioClip MainCoinSound;
    public AudioClip MainPowerUPSound;
    public AudioClip ClickSound;
    public AudioClip UpgradeSound;
    public AudioClip ErrorSound;
    public AudioClip HighScoreSound;
    public AudioClip ObstacleSound;
    public AudioClip CountDownSound;
    public AudioClip DeathSound;
    public AudioClip ReviveSound;
    [HideInInspector] public AudioClip CoinSound;       // Set by the UIManager for the current character
    [HideInInspector] public AudioClip PowerUPSound;    // Set by the UIManager for the current character

    // Follows the sound setting that the UIManager saves (0 = sound on)
    public bool IsSoundON
    {
        get { return PlayerPrefs.GetInt("SoundON", 0) == 0; }
    }
}
