/*
 * Plays the sound audioID on its own AudioSource at start.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioAutoplayer : MonoBehaviour
{
	public string audioID;
	
	private void Start()
	{
		SoundManager.Instance.playSound(audioID, audio);
	}
	
}
