/*
 * Restores mute from the saved AudioPlaybackEnabled preference at start, and sets the global
 * volume from a toggle's checked state.
 */
using UnityEngine;
using pririto.storage;

public class SoundButtonManager : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        // A missing key leaves AudioListener.volume unchanged.
        if (PlayerPrefs.HasKey("AudioPlaybackEnabled"))
        {
            if (PlayerPrefs.GetInt("AudioPlaybackEnabled") == 0)
            {
                AudioListener.volume = 0;
            }
        }
    }

    /// <summary>
    /// A checked toggle sets full volume and an unchecked one mutes all audio.
    /// </summary>
    void OnSoundOnOffPressed(bool isChecked)
    {						
		if (isChecked)
		{
			AudioListener.volume = 1;
		}		
		else
		{
			AudioListener.volume = 0;
		}		
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
