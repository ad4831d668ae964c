/*
 * Keeps a single music player alive across scene loads and plays a background clip chosen by scene
 * name, gated by a saved on/off flag. Awake keeps the first instance and destroys later copies.
 * Start and every level load call ChooseMusic, while EnableMusic and DisableMusic save the flag
 * and then start or stop playback.
 */
using UnityEngine;

public class AudioHandler : MonoBehaviour 
{
	public AudioClip mainBgMusic;
	public AudioClip gameBgMusic;

	public static AudioHandler Instance { get; private set; }
	public bool music { get; set; }

	void Start() 
	{ 
		music = PlayerPrefsX.GetBool("isMusic", true);

		ChooseMusic();
	}

	public void EnableMusic()
	{
		music = true;
		PlayerPrefsX.SetBool("isMusic", music);
		ChooseMusic();
	}
	
	public void DisableMusic()
	{
		music = false;
		PlayerPrefsX.SetBool("isMusic", music);
		if(audio != null)
			audio.Stop();
		audio.clip = null;
	}

	void Awake () 
	{
		music = PlayerPrefsX.GetBool("isMusic", true);

		if(Instance != null && Instance != this) 
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void PlayAudio(AudioClip clip)
	{
		audio.clip = clip;
		audio.Play();
	}

	void OnLevelWasLoaded (int level)
	{
		ChooseMusic();
	}

	private void ChooseMusic()
	{
		if(!music)
			return;
		else
		{
			// Scenes matching none of these names keep the current clip, and a matching scene
			// restarts its clip from the beginning because PlayAudio calls Play again.
			if(Application.loadedLevelName == "Level0" || 
			   Application.loadedLevelName == "Level1" ||
			   Application.loadedLevelName == "Level2" ||
			   Application.loadedLevelName == "Level3")
			{
				PlayAudio(gameBgMusic);
			}
			
			if(Application.loadedLevelName == "MainMenu")
			{
				PlayAudio(mainBgMusic);
			}
		}
	}
}
