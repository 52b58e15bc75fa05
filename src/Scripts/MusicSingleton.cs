/*
 * Keeps the first music object alive across scenes and destroys later copies.
 */
using UnityEngine;

public class MusicSingleton : MonoBehaviour
{
	private static MusicSingleton instance = null;
	public static MusicSingleton Instance {
		get {
			return instance;
		}
	}
	void Awake() {
		if(instance != null && instance != this) {
			DestroyObject(this.gameObject);
			return;
		}
		
		instance = this;

		DontDestroyOnLoad(this.gameObject);
	}
	
	/// <summary>
	/// Applies each track's settings from the sound table, then stops them all and leaves
	/// MusicManager to start the right one. The game and level-end volumes begin at 0 for its
	/// fades.
	/// </summary>
	void Start(){
		SoundManager.Instance.playSound("gameEnd", transform.FindChild("GameEnd").audio);
		SoundManager.Instance.playSound("ingame", transform.FindChild("Game").audio);
		SoundManager.Instance.playSound("ingameB", transform.FindChild("LevelEnd").audio);
		SoundManager.Instance.playSound("menu", transform.FindChild("Menu").audio);
		transform.FindChild("Game").audio.volume = 0;
		transform.FindChild("LevelEnd").audio.volume = 0;
		transform.FindChild("Game").audio.Stop();
		transform.FindChild("GameEnd").audio.Stop();
		transform.FindChild("LevelEnd").audio.Stop();
		transform.FindChild("Menu").audio.Stop();
	}
}
