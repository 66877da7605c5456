/*
 * Holds assignable audio clips and plays a clip as a one-shot at the world origin through a lazily
 * found scene instance.
 */
using UnityEngine;

public class SoundManager:MonoBehaviour
{
	public AudioClip cardThump;	
	public AudioClip bigWin;
	public AudioClip midWin;
	public AudioClip smallWin;
	public AudioClip tinyWin;
	public AudioClip collectey;
	
	private Vector3 audioPosition = Vector3.zero;
	
	public static SoundManager sInstance;
	
	public static SoundManager Instance 
	{
		get 
		{
			if(sInstance == null)
			{
				// The scene search runs only while nothing is cached, and it returns null when no
				// SoundManager exists.
				sInstance = (SoundManager) FindObjectOfType(typeof(SoundManager));
			}
			return sInstance;
		}
	}
	
	public void playSound(AudioClip audioClip)
	{
		if(audioClip!=null)
		{
			AudioSource.PlayClipAtPoint(audioClip, audioPosition);
		}
	}

}
