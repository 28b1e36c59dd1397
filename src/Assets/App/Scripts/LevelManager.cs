using UnityEngine;
using UnityEngine.UI;

public class LevelManager:MonoBehaviour
{
    // It is advisable to keep the Public Variables in the same order as they appear in the Inspector.
    [System.Serializable]
    public class WaveVars
    {
        public GameObject Obj;      // A wave prefab: its children are tagged Coin, Obstacle, PowerUP or ChallengeItem
    }
    public WaveVars[] MainWaves;
    [HideInInspector] public WaveVars[] Wave;   // The waves of the current character (set by the UIManager)
    public float WaveSpace = 20;
    [HideInInspector] public float LastX;       // Where the next wave is placed

    [System.Serializable]
    public class PowerUPVars
    {
        public string Name;
        public string Description;
        public Sprite Icon;
        public bool SpawnInGame;            // FALSE = a consumable, bought in the Upgrades Menu
        public bool LastAllGame;
        public int DefaultTime;
        public int TimeToAdd;
        public int MaxLevel;
        public int Price;
        public float ButtonDisplayTime;
        public GameObject Effect;           // Shown while the Power-UP is on
        public Image MenuImage;
        public Text UpgradeText;
        public Button UpgradeButton;
        public Text UpgradeButtonText;
        [HideInInspector] public bool Used;
        [HideInInspector] public float ButtonY;
        [HideInInspector] public float ButtonTimer;
        [HideInInspector] public float Timer;      // The time left while it is on
    }
    public PowerUPVars[] PowerUP;
    [HideInInspector] public int[] UnSpawnablePowerUP;     // The IDs of the consumable Power-UPs
    [HideInInspector] public int PowerUPsUsed;             // The Power-UPs used in this game
    [HideInInspector] public GameObject[] Pool;            // The copies of the waves
    [HideInInspector] public UIManager UI;

    // Finds the consumable Power-UPs
    void Awake()
    {
        int i, Count;
        Count = 0;
        for (i = 0; i < PowerUP.Length; i++)
        {
            if (!PowerUP[i].SpawnInGame) { Count++; }
        }
        UnSpawnablePowerUP = new int[Count];
        Count = 0;
        for (i = 0; i < PowerUP.Length; i++)
        {
            if (!PowerUP[i].SpawnInGame)
            {
                UnSpawnablePowerUP[Count] = i;
                Count++;
            }
        }
    }

    // Finds the UIManager
    void Start()
    {
        UI = FindObjectOfType(typeof(UIManager)) as UIManager;
    }

    // While the character runs: places waves ahead, takes back those left behind, and times the Power-UPs
    void Update()
    {
        if (!UI.Controller.IsRunning || UI.Controller.IsPaused)
        {
            return;
        }
        int i;
        float Left = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        float Right = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        while (LastX < Right)
        {
            GameObject Next = FreeWave();
            if (Next == null)
            {
                break;
            }
            Next.transform.position = new Vector3(LastX, Next.transform.position.y, Next.transform.position.z);
            Next.SetActive(true);
            foreach (Transform Child in Next.transform)
            {
                Child.gameObject.SetActive(true);
            }
            LastX += WaveSpace;
        }
        for (i = 0; i < Pool.Length; i++)
        {
            if (Pool[i].activeSelf && Pool[i].transform.position.x + WaveSpace < Left)
            {
                Pool[i].SetActive(false);
            }
        }
        for (i = 0; i < PowerUP.Length; i++)
        {
            if (PowerUP[i].Effect.activeSelf && !PowerUP[i].LastAllGame)
            {
                PowerUP[i].Timer -= Time.deltaTime;
                if (PowerUP[i].Timer <= 0) { PowerUP[i].Effect.SetActive(false); }
            }
        }
        for (i = 0; i < UnSpawnablePowerUP.Length; i++)
        {
            PowerUP[UnSpawnablePowerUP[i]].ButtonTimer -= Time.deltaTime;
            if (PowerUP[UnSpawnablePowerUP[i]].ButtonTimer <= 0) { UI.ConsPowerUPsUI[i].ConsPowerUPButton.gameObject.SetActive(false); }
        }
    }

    // Returns a random wave of the pool that is not in use, or null
    private GameObject FreeWave()
    {
        int i, Count;
        Count = 0;
        for (i = 0; i < Pool.Length; i++)
        {
            if (!Pool[i].activeSelf) { Count++; }
        }
        if (Count == 0)
        {
            return null;
        }
        Count = Random.Range(0, Count);
        for (i = 0; i < Pool.Length; i++)
        {
            if (!Pool[i].activeSelf)
            {
                if (Count == 0) { return Pool[i]; }
                Count--;
            }
        }
        return null;
    }

    // Replaces the pool with inactive copies of the current waves
    public void LoadWavePool()
    {
        int i;
        if (Pool != null)
        {
            for (i = 0; i < Pool.Length; i++)
            {
                Destroy(Pool[i]);
            }
        }
        Pool = new GameObject[Wave.Length];
        for (i = 0; i < Wave.Length; i++)
        {
            Pool[i] = Instantiate(Wave[i].Obj);
            Pool[i].SetActive(false);
        }
    }

    // Readies the level for a new game
    public void LoadCharacter()
    {
        LastX = Camera.main.transform.position.x + WaveSpace;
        PowerUPsUsed = 0;
    }

    // Turns a Power-UP on for its upgraded time, or for the whole game
    public void EnablePowerUP(int ID)
    {
        PowerUP[ID].Timer = PlayerPrefs.GetInt(PowerUP[ID].Name + "Time", PowerUP[ID].DefaultTime);
        PowerUP[ID].Effect.SetActive(true);
        PowerUPsUsed++;
    }

    // Resets the uses of each Power-UP counted for the Missions
    public void ResetPowerUPMissions()
    {
        int i;
        for (i = 0; i < PowerUP.Length; i++)
        {
            PlayerPrefs.SetInt("MissionUse" + PowerUP[i].Name, 0);
        }
    }
}
