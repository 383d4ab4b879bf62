/*
 * Lazily created singleton that keeps the results of the last ten matches in PlayerPrefs and
 * reports the share won.
 */
using UnityEngine;

public class ProfileManager
{
    const int MATCH_HISTORY_COUNT = 10;
    private static ProfileManager _instance;

    int last10WinCount;

    bool[] lastMatchHistoryList ;
    ProfileManager()
    {
        lastMatchHistoryList = new bool [MATCH_HISTORY_COUNT];
        
        last10WinCount = 0;
        for (int i =0;i<MATCH_HISTORY_COUNT;i++)
        {
            // Slots 0 to 9 map to keys data_4 to data_13; a missing key counts as a loss.
            lastMatchHistoryList[i] = PlayerPrefs.GetInt("data_" + (i + 4), 0) != 0;
            if (lastMatchHistoryList[i])
                last10WinCount++;
        }
    }
    public static ProfileManager GetInstance()
    {
        if(_instance == null)
        {
            _instance = new ProfileManager();
        }
        return _instance;
    }

    public float GetWinPercentHistory()
    {
        // Example: 7 wins give 70.
        return last10WinCount * 100f / MATCH_HISTORY_COUNT;
    }

    public void SetMatchResult(bool isWon)
    {
        // Shifts out the oldest result at index 0 so the newest goes at index 9, then recounts and
        // saves every slot.
        for (int i = 1; i < MATCH_HISTORY_COUNT; i++)
        {
            lastMatchHistoryList[i-1] = lastMatchHistoryList[i];
        }
        lastMatchHistoryList[MATCH_HISTORY_COUNT-1] = isWon;

        last10WinCount = 0;
        for (int i = 0; i < MATCH_HISTORY_COUNT; i++)
        {
            PlayerPrefs.SetInt("data_" + (i + 4), lastMatchHistoryList[i] ? 1 : 0);
            if (lastMatchHistoryList[i])
                last10WinCount++;
        }
    }
}
