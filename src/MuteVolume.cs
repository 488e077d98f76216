/*
 * Drives a mute toggle button. Start copies BGSound's stored state into a local flag and picks the
 * matching sprite. Each click flips the flag, swaps the sprite and calls BGSound.VolumeOn or
 * VolumeOff.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteVolume : MonoBehaviour
{
    public Image btn_volume;
    public Sprite VolumeOn;
    public Sprite VolumeOff;
    private bool SoundState = true;

    private void Start()
    {
        if (BGSound.instance != null)
        {
            if (BGSound.instance.StateOfSound() == true)
            {
                SoundState = true;
                btn_volume.sprite = VolumeOn;
            }
            else
            {
                SoundState = false;
                btn_volume.sprite = VolumeOff;
            }
        }
    }

    public void func_ModifyVolume()
    {
        // With no BGSound present, a click changes nothing, not even the sprite.
        if (BGSound.instance != null)
        {
            if (SoundState == true)
            {
                SoundState = false;
                btn_volume.sprite = VolumeOff;
                BGSound.instance.VolumeOff();
            }
            else
            {
                SoundState = true;
                btn_volume.sprite = VolumeOn;
                BGSound.instance.VolumeOn();
            }
        }
    }
}
