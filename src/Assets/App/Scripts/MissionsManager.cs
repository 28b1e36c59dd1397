/*
 * Tracks missions made of goals. Awake loads from PlayerPrefs which missions and goals are done,
 * and makes the first mission not yet done the current one. Update runs only while the player is
 * running: it checks each unfinished goal of the current mission through GoalMet, against either
 * this run's values or the saved totals. It saves and announces each goal that is met, and sets
 * LevelUP once all three are done. UnlockMissions clears every flag and saved key and goes back to
 * mission 0. UI is only found in Start, so Update needs Start to have run.
 */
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
    [HideInInspector] public UIManager UI;

    // Loads the accomplished Missions and Goals, and finds the current Mission
    void Awake()
    {
        int i, j;
        // next marks that the current mission has been found, so only the first mission not done
        // is picked; if every mission is done, MissionID keeps its value, 0 by default.
        bool next = false;
        for (i = 0; i < Missions.Length; i++)
        {
            Missions[i].Unlocked = PlayerPrefs.GetInt("MissionUnlocked" + i, 0) == 1;
            for (j = 0; j < Missions[i].Goal.Length; j++)
            {
                // The key puts the goal number first, counted from 1, then the mission index: the
                // second goal of mission 0 is "Mission2Goal0". Update and UnlockMissions use the
                // same pattern.
                Missions[i].Goal[j].Unlocked = PlayerPrefs.GetInt("Mission" + (j + 1) + "Goal" + i, 0) == 1;
            }
            if (!Missions[i].Unlocked && !next)
            {
                MissionID = i;
                next = true;
            }
        }
    }

    // Finds the UIManager
    void Start()
    {
        UI = FindObjectOfType(typeof(UIManager)) as UIManager;
    }

    // While running, accomplishes each Goal of the current Mission whose target is met
    void Update()
    {
        if (!UI.Controller.IsRunning)
        {
            return;
        }
        int i;
        bool Accomplished = false;
        // Only goals 0 to 2 of the current mission are checked, matching the three slots of each
        // Goal array.
        for (i = 0; i < 3; i++)
        {
            if (!Missions[MissionID].Goal[i].Unlocked && GoalMet(Missions[MissionID].Goal[i]))
            {
                Missions[MissionID].Goal[i].Unlocked = true;
                PlayerPrefs.SetInt("Mission" + (i + 1) + "Goal" + MissionID, 1);
                // If several goals are met in the same frame, the message shows the last one.
                UI.Controller.MissionMsg.text = "Goal " + (i + 1) + " completed!";
                UI.MissionNotification.SetActive(true);
                UI.Controller.LevelingUP = true;
                Accomplished = true;
            }
        }
        // LevelUP is set only in the frame a goal is newly met: if goals 1 and 2 were done earlier
        // and goal 3 is met now, all three read as done and LevelUP is set.
        if (Accomplished && Missions[MissionID].Goal[0].Unlocked && Missions[MissionID].Goal[1].Unlocked && Missions[MissionID].Goal[2].Unlocked)
        {
            UI.Controller.LevelUP = true;
        }
    }

    // Checks the target of a Goal against this game and the saved totals
    private bool GoalMet(GoalVars Goal)
    {
        PlayerMovement Controller = UI.Controller;
        // The first nonzero target in this order decides the result. A goal whose targets are all
        // 0 is never met, and a PowerUPName with UsePowerUP at 0 is ignored.
        if (Goal.OneDistance != 0)   { return Controller.Score >= Goal.OneDistance; }
        if (Goal.TotalDistance != 0) { return PlayerPrefs.GetInt("MissionTotalDistance", 0) >= Goal.TotalDistance; }
        if (Goal.OneCoins != 0)      { return Controller.Coins >= Goal.OneCoins; }
        if (Goal.TotalCoins != 0)    { return PlayerPrefs.GetInt("MissionTotalCoins", 0) >= Goal.TotalCoins; }
        if (Goal.OnePowerUPs != 0)   { return UI.Level.PowerUPsUsed >= Goal.OnePowerUPs; }
        if (Goal.TotalPowerUPs != 0) { return PlayerPrefs.GetInt("MissionTotalPowerUPs", 0) >= Goal.TotalPowerUPs; }
        if (Goal.UsePowerUP != 0)    { return PlayerPrefs.GetInt("MissionUse" + Goal.PowerUPName, 0) >= Goal.UsePowerUP; }
        if (Goal.BlankScore != 0)    { return PlayerPrefs.GetInt("MissionBlankScore", 0) >= Goal.BlankScore; }
        if (Goal.PlayGames != 0)     { return PlayerPrefs.GetInt("MissionPlayGames", 0) >= Goal.PlayGames; }
        // Any nonzero BeatScore only asks for a strictly higher score than the saved HighScore:
        // with 120 saved, a score of 121 is needed.
        if (Goal.BeatScore != 0)     { return Controller.Score > PlayerPrefs.GetInt("HighScore", 0); }
        return false;
    }

    // Locks all the Missions and Goals again: the next stage starts
    public void UnlockMissions()
    {
        int i, j;
        for (i = 0; i < Missions.Length; i++)
        {
            // Both the flags in memory and the saved keys are cleared, so the next Awake loads
            // them as not done.
            Missions[i].Unlocked = false;
            PlayerPrefs.SetInt("MissionUnlocked" + i, 0);
            for (j = 0; j < Missions[i].Goal.Length; j++)
            {
                Missions[i].Goal[j].Unlocked = false;
                PlayerPrefs.SetInt("Mission" + (j + 1) + "Goal" + i, 0);
            }
        }
        // Mission 0 becomes the current mission again.
        MissionID = 0;
    }
}
