using UnityEngine;

public class BackgroundManager:MonoBehaviour
{
    // It is advisable to keep the Public Variables in the same order as they appear in the Inspector.
    [System.Serializable]
    public class BackgroundVars
    {
        public GameObject[] Pool;
        public bool MainBG;     // Shown for the characters without a Background of their own
    }
    public BackgroundVars[] Background;

    // Returns the ID of the Background whose Pool holds the object, or -1
    public int FindBackgroundID(GameObject Obj)
    {
        int i, j;
        for (i = 0; i < Background.Length; i++)
        {
            for (j = 0; j < Background[i].Pool.Length; j++)
            {
                if (Background[i].Pool[j] == Obj)
                {
                    return i;
                }
            }
        }
        return -1;
    }
}
