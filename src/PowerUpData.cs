/*
 * Keeps a count for each power-up, stored in PlayerPrefs under "PW_Count_" plus the enum index and
 * loaded on first use of the shared instance. Each change to a count is written and saved at once.
 * Rewards are picked by weighted random draw, and a sprite table that callers fill gives each
 * power-up its icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerUpData 
{
    public enum PW_ID { 
        NONE =-1,
        GOLD_STRENGTH = 0,
        GOLD_ACCURACY = 1,
        GOLD_TIMING,
        SILVER_STRENGTH,
        SILVER_ACCURACY,
        SILVER_TIMING,
        IRON_STRENGTH,
        IRON_ACCURACY,
        IRON_TIMING,
        SUPER_SHOT,
        REVERSE_BALL,
        TOTAL_PW// Total  
    };
    static PowerUpData _instance = null;
    int[] Pw_upCounts;
    /// <summary>
    /// One starting count per PW_ID from GOLD_STRENGTH to REVERSE_BALL, read by enum value, so its
    /// order must match the enum.
    /// </summary>
    int[] defaultPwCount = new int[] { 1, 1, 1, 2, 2, 2, 3, 3, 3, 6, 6 };
    /// <summary>
    /// Cumulative thresholds out of 100. For example, r = 50 is not below 8, 21 or 39 but is below
    /// 72, so it gives an iron power-up.
    /// </summary>
    int[] Pw_Probability = new int[] { 8,21,39,72,100 };
    Sprite[] PW_Sprites;
    private PowerUpData()
    {
        PW_Sprites = new Sprite[(int)PW_ID.TOTAL_PW];
        Pw_upCounts = new int[(int)PW_ID.TOTAL_PW];
        for (int i = 0; i < (int)PW_ID.TOTAL_PW; ++i)
        {
            // A stored value wins, and the default is used only when the key is absent. Writing it
            // back creates the key.
            Pw_upCounts[i] = PlayerPrefs.GetInt("PW_Count_" + i, defaultPwCount[i]);
            PlayerPrefs.SetInt("PW_Count_" + i, Pw_upCounts[i]);

            Debug.Log("PW Data initiated: PW_Count_" + i + " = " + Pw_upCounts[i]);
        }
        PlayerPrefs.Save();
    }
    public static PowerUpData GetInstance()
    {
        if (_instance == null)
        {
            _instance = new PowerUpData();
        }
        return _instance;
    }
    internal int GetPowerUpCount(PW_ID pwid)
    {
        return Pw_upCounts[(int)pwid];
    }

    internal void UsedPowerUp(PW_ID pwid)
    {
        // Keeps the count at zero or above. It is still saved when it was already zero.
        if(Pw_upCounts[(int)pwid]>0)
            Pw_upCounts[(int)pwid]--;

        PlayerPrefs.SetInt("PW_Count_" + (int)pwid,Pw_upCounts[(int)pwid]);
        PlayerPrefs.Save();
    }
    internal void IncreasedPowerUp(PW_ID pwid, int addCount)
    {
        Pw_upCounts[(int)pwid]+=addCount;

        PlayerPrefs.SetInt("PW_Count_" + (int)pwid, Pw_upCounts[(int)pwid]);
        PlayerPrefs.Save();
    }

    internal PW_ID GetRewardPowerUp()
    { 
            int r = Random.Range(0, 100);
            if (r < Pw_Probability[0]) {
                // subR runs 0 to 89, giving three bands of 30, so strength, accuracy and timing
                // each have one chance in three.
                int subR = Random.Range(0, 90);
                if (subR < 30) return PW_ID.GOLD_STRENGTH;
                else if (subR < 60) return PW_ID.GOLD_ACCURACY;
                else return PW_ID.GOLD_TIMING;
            }
            else if (r < Pw_Probability[1])
            {
                int subR = Random.Range(0, 90);
                if (subR < 30) return PW_ID.SILVER_STRENGTH;
                else if (subR < 60) return PW_ID.SILVER_ACCURACY;
                else return PW_ID.SILVER_TIMING;
            }
            else if (r< Pw_Probability[2]) {
                int subR = Random.Range(0, 90);
                if (subR < 30) return PW_ID.IRON_STRENGTH;
                else if (subR < 60) return PW_ID.IRON_ACCURACY;
                else return PW_ID.IRON_TIMING;
            }
            else if (r< Pw_Probability[3]) {
                // This band also gives iron, so iron covers r from 21 to 71, which is 51 in 100.
                int subR = Random.Range(0, 90);
                if (subR < 30) return PW_ID.IRON_STRENGTH;
                else if (subR < 60) return PW_ID.IRON_ACCURACY;
                else return PW_ID.IRON_TIMING;
            }
            else if(r< Pw_Probability[4]) {
                if (Random.Range(0, 100) < 50) return PW_ID.SUPER_SHOT;
                 return PW_ID.REVERSE_BALL;
            }
            return PW_ID.NONE;   
    }

    internal void ConnectPowerUpSprite(PW_ID pwid, Sprite sprite)
    {
        // pwid must lie from GOLD_STRENGTH to REVERSE_BALL to index the table.
        PW_Sprites[(int)pwid] = sprite;
    }

    internal Sprite GetIconSprite(PW_ID pwid)
    {
        return PW_Sprites[(int)pwid];
    }
}
