/*
 * Keeps one background-audio object alive across scene loads and stores the mute choice in
 * PlayerPrefs, where 1 means on and any other value means off. Awake, VolumeOn and VolumeOff apply
 * that choice to the global AudioListener volume.
 */
using UnityEngine;

public class BGSound : MonoBehaviour {
	public static BGSound instance;
	public const string SoundState = "SoundState";
	public AudioSource BG;
	
	private void Awake()
	{
		MakeInstance();
		if (!PlayerPrefs.HasKey(SoundState))
			PlayerPrefs.SetInt(SoundState, 1);
		if(PlayerPrefs.GetInt(SoundState) == 1)
			AudioListener.volume = 1;
		else
			AudioListener.volume = 0;
	}

	void Start () 
	{
		BG = GetComponent<AudioSource>();
	}

	private void MakeInstance()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// A later copy destroys itself, so the first instance is the one kept.
			Destroy(gameObject);
		}
	}

	public bool StateOfSound()
	{
		if (PlayerPrefs.GetInt(SoundState) == 1)
			return true;
		else
			return false;
	}

	public void VolumeOn()
	{
		AudioListener.volume = 1;
		PlayerPrefs.SetInt(SoundState,1);
	}

	public void VolumeOff()
	{
		AudioListener.volume = 0;
		PlayerPrefs.SetInt(SoundState,0);
	}
}
