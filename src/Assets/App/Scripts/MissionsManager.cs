using UnityEngine;

public class MissionsManager:MonoBehaviour
{
    // It is advisable to keep the Public Variables in the same order as they appear in the Inspector.
    [System.Serializable]
    public class GoalVars
    {
        [HideInInspector] public bool Unlocked;
        // Only one target per Goal, the rest stay in 0
        public int OneDistance;
        public int TotalDistance;
        public int OneCoins;
        public int TotalCoins;
        public int OnePowerUPs;
        public int TotalPowerUPs;
        public int UsePowerUP;
        public string PowerUPName;
        public int BlankScore;
        public int PlayGames;
        public int BeatScore;
    }
    [System.Serializable]
    public class MissionVars
    {
        public GoalVars[] Goal;     // 3 Goals per Mission
        [HideInInspector] public bool Unlocked;
    }
    public MissionVars[] Missions;
    public int MissionUnlockPrice = 100;
    public int MissionsReward = 200;
    public int ChallengeReward = 100;
    [HideInInspector] public int MissionID;     // The current Mission

    // Loads the accomplished Missions and Goals, and finds the current Mission
    void Awake()
    {
        int i, j;
        bool next = false;
        for (i = 0; i < Missions.Length; i++)
        {
            Missions[i].Unlocked = PlayerPrefs.GetInt("MissionUnlocked" + i, 0) == 1;
            for (j = 0; j < Missions[i].Goal.Length; j++)
            {
                Missions[i].Goal[j].Unlocked = PlayerPrefs.GetInt("Mission" + (j + 1) + "Goal" + i, 0) == 1;
            }
            if (!Missions[i].Unlocked && !next)
            {
                MissionID = i;
                next = true;
            }
        }
    }

    // Locks all the Missions and Goals again: the next stage starts
    public void UnlockMissions()
    {
        int i, j;
        for (i = 0; i < Missions.Length; i++)
        {
            Missions[i].Unlocked = false;
            PlayerPrefs.SetInt("MissionUnlocked" + i, 0);
            for (j = 0; j < Missions[i].Goal.Length; j++)
            {
                Missions[i].Goal[j].Unlocked = false;
                PlayerPrefs.SetInt("Mission" + (j + 1) + "Goal" + i, 0);
            }
        }
        MissionID = 0;
    }
}
