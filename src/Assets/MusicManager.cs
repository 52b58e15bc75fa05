/*
 * Switches between four music tracks held under a persistent GameMusic object according to the
 * loaded scene. Start finds the tracks and reads the full game and level-end volumes from
 * SoundManager. Update starts the scene's track when it is not already playing. In the game world
 * it also crossfades between the game track and the level-end track depending on whether the
 * player has crashed.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
	public Transform player;
	
	private GameObject gameEnd;
	private GameObject menu;
	private GameObject game;
	private GameObject levelEnd;
	private float maxGameVolume;
	private float maxLevelEndVolume;
	
	private void Start()
	{
		GameObject go = GameObject.Find("GameMusic");
		if(go)
		{
			gameEnd = go.transform.Find("GameEnd").gameObject;
			menu = go.transform.Find("Menu").gameObject;
			game = go.transform.Find("Game").gameObject;
			levelEnd = go.transform.Find("LevelEnd").gameObject;
			// Target volumes come from the sound table, keyed by each clip's name.
			maxGameVolume = SoundManager.Instance.getVolume(game.audio.clip.name);
			maxLevelEndVolume = SoundManager.Instance.getVolume(levelEnd.audio.clip.name);
		}
	}

	private void Update()
	{
		// Fade targets; both stay 0 outside the game world.
		float a = 0.0f, b = 0.0f;
		if(Application.loadedLevelName == "GameIntro" || Application.loadedLevelName == "GameIntroAndroid" || Application.loadedLevelName == "GameIntroLatam" || Application.loadedLevelName == "GameIntroEur" || Application.loadedLevelName == "GameIntroComic")
		{
			if(!menu.audio.isPlaying)
			{
				menu.audio.Play();
				game.audio.Stop();
				gameEnd.audio.Stop();
				levelEnd.audio.Stop();
			}
		}
		else if(Application.loadedLevelName == "GameWorldBackUp" && player)
		{
			// The game and level-end tracks start together, and only their volumes decide which
			// one is heard.
			if(!game.audio.isPlaying)
			{
				menu.audio.Stop();
				game.audio.Play();
				gameEnd.audio.Stop();
				levelEnd.audio.Play();
			}
			
			if(player.GetComponent<FinnScript>().hasCrashed())
			{
				b = maxLevelEndVolume;
			}
			else
			{
				a = maxGameVolume;
			}
			
			// Each frame closes a deltaTime fraction of the gap to the target, about 4% per frame
			// at 24 fps, so a crash fades the game track out and the level-end track in.
			game.audio.volume += (a-game.audio.volume) * Time.deltaTime;
			levelEnd.audio.volume += (b-levelEnd.audio.volume) * Time.deltaTime;
		}
		else if(Application.loadedLevelName == "GameOutroComic")
		{
			if(!gameEnd.audio.isPlaying)
			{
				menu.audio.Stop();
				game.audio.Stop();
				gameEnd.audio.Play();
				levelEnd.audio.Stop();
			}	
		}
		
	}

}
