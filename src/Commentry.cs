/*
 * A singleton that plays a randomly chosen commentary clip for a six, a four or a dismissal. It
 * plays only when both SoundHelper's music setting and the commentary toggle are on. The toggle is
 * saved in PlayerPrefs and defaults to enabled.
 */
using UnityEngine;

public class Commentry
{
    public enum _COMMENTRY_ID
    {
        SOUND_SIX = 0,
        SOUND_FOUR,
        SOUND_OUT,
    }

    const string SAVE_DATA_COMMENTRY = "commentry_state";

    private static Commentry _instance;

    bool isCommentryEnable;

    private Commentry()
    {
        // A missing key reads as 1, so commentary starts enabled on first run.
        isCommentryEnable = PlayerPrefs.GetInt(SAVE_DATA_COMMENTRY, 1) == 1;
    }

    public bool CommentryEnable { get { return isCommentryEnable; } }

    internal static Commentry GetInstance()
    {
        if (_instance == null)
        {
            _instance = new Commentry();
        }

        return _instance;
    }

    internal void PlayCommentry(_COMMENTRY_ID type)
    {
        // Clips are played through SoundHelper only when its music setting is also on.
        if (SoundHelper.GetInstance().MusicEnabled && isCommentryEnable)
        {
            switch (type)
            {
                case _COMMENTRY_ID.SOUND_SIX:
                    //1 to 5
                    int val = UnityEngine.Random.Range(0, 5);
                    // Random.Range excludes the maximum, so the offsets 0 to 4 pick five
                    // consecutive sound IDs from SFX_CMNTRY_SIX_1.
                    SoundHelper.GetInstance().PlaySFX(SoundHelper.SOUND_FILE_ID.SFX_CMNTRY_SIX_1 + val);
                    break;

                case _COMMENTRY_ID.SOUND_FOUR:
                    //1 OR 2
                    val = UnityEngine.Random.Range(0, 2);
                    SoundHelper.GetInstance().PlaySFX(SoundHelper.SOUND_FILE_ID.SFX_CMNTRY_BOUNDARY_1 + val);
                    break;

                case _COMMENTRY_ID.SOUND_OUT:
                    //1 OR 2
                    val = UnityEngine.Random.Range(0, 2);
                    SoundHelper.GetInstance().PlaySFX(SoundHelper.SOUND_FILE_ID.SFX_CMNTRY_OUT_1 + val);
                    break;
            }
        }
    }

    internal void SetEnableCommentry(bool state)
    {
        isCommentryEnable = state;
        if (isCommentryEnable)
        {
            PlayerPrefs.SetInt(SAVE_DATA_COMMENTRY, 1);
        }
        else
        {
            PlayerPrefs.SetInt(SAVE_DATA_COMMENTRY, 0);
        }

        // Writes the preference to disk immediately rather than waiting for PlayerPrefs' own save.
        PlayerPrefs.Save();
    }
}
