/*
 * Fades three ambient loops in and out by the player's height. Each loop starts at volume zero
 * with its full volume read from SoundManager, and Update recomputes every volume each frame from
 * that full volume and the four heights given for the loop.
 */
using UnityEngine;

public class AmbientSoundManager : MonoBehaviour {

    public GameObject level0;
    public GameObject level1;
    public GameObject level2;

    public Transform player;

    /// <summary>
    /// Heights in ascending order: silent at index 0, full from index 1 to index 2, and silent
    /// again at index 3; equal neighbours would divide by zero.
    /// </summary>
    public float[] volume0 = new float[4];
    public float[] volume1 = new float[4];
    public float[] volume2 = new float[4];

    private float max0Volume;
    private float max1Volume;
    private float max2Volume;

	void Start () {
        SoundManager.Instance.playSound("amb1", level0.audio);
        SoundManager.Instance.playSound("amb2", level1.audio);
        SoundManager.Instance.playSound("amb3", level2.audio);

        level0.audio.volume = 0;
        level1.audio.volume = 0;
        level2.audio.volume = 0;

        max0Volume = SoundManager.Instance.getVolume("amb1");
        max1Volume = SoundManager.Instance.getVolume("amb2");
        max2Volume = SoundManager.Instance.getVolume("amb3");
	}
	
	void Update () {
        _setAudioVolume(level0.audio, volume0, max0Volume);
        _setAudioVolume(level1.audio, volume1, max1Volume);
        _setAudioVolume(level2.audio, volume2, max2Volume);
	}

    private void _setAudioVolume(AudioSource source, float[] volumes, float maxVolume) {
        float volume = maxVolume;

        // With {0, 100, 500, 600}, a height of 50 gives ratio 0.5 and half volume, 550 gives
        // (550−600)/(500−600) = 0.5 as well, and any height from 100 to 500 keeps full volume.
        if (player.transform.position.y < volumes[1]) {
            float ratio = (player.transform.position.y - volumes[0]) / (volumes[1] - volumes[0]);
            ratio = Mathf.Clamp(ratio, 0, 1);

            volume = maxVolume * ratio;
        } else if(player.transform.position.y > volumes[2]) {
            float ratio = (player.transform.position.y - volumes[3]) / (volumes[2] - volumes[3]);
            ratio = Mathf.Clamp(ratio, 0, 1);

            volume = maxVolume * ratio;
        }

        source.volume = volume;
    }
}
