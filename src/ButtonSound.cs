/*
 * Click handlers that play the button or tab sound effect through SoundHelper's shared instance.
 */
using UnityEngine;

public class ButtonSound : MonoBehaviour {
    public void OnButtonClick () {
        SoundHelper.GetInstance ().PlaySFX (SoundHelper.SOUND_FILE_ID.SFX_BUTTON_CLICK);
    }

    public void OnTabClick () {
        SoundHelper.GetInstance ().PlaySFX (SoundHelper.SOUND_FILE_ID.SFX_TAB_CLICK);
    }
}
