/*
 * Keeps one persistent SoundManager that plays sounds described by an XML table of id, file,
 * volume, start time, delay and loop. Awake keeps the first instance and destroys later
 * duplicates. It loads every listed clip from Resources/Sounds into a dictionary by id and creates
 * the one-shot channels. playSound configures a given AudioSource from the table row, and
 * playFreeSound sends a sound to whichever channel is idle.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour
{
	private static SoundManager instance;
	public static SoundManager Instance { get { return instance; } }
	
	public TextAsset soundData;
	private XmlDocument xmlDoc;
	private Dictionary<string, AudioClip> _audioClips;
	
	private GameObject[] _channels;
	public static string SOUNDS_FOLDER = "Sounds/";
	public static uint OUTPUT_RATE = 44100;
	
	private void Awake()
	{
		// A copy that arrives with a newly loaded scene destroys itself, so the first instance and
		// its loaded clips survive.
		if(instance != null && instance != this)
		{
			DestroyObject(gameObject);
			return;
		}
		
		instance = this;
		xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(soundData.text);
		
		_createChannels();
		_loadSounds();
		DontDestroyOnLoad(gameObject);
	}
	
	private void _createChannels()
	{
		// There is a single channel, so only one free sound can play at a time.
		_channels = new GameObject[1];
		for(int i=0; i<_channels.Length; i++)
		{
			_channels[i] = new GameObject("One shot audio "+i);
			_channels[i].transform.parent = transform;
			_channels[i].AddComponent<AudioSource>();
		}
	}
	
	private void _loadSounds()
	{
		_audioClips = new Dictionary<string, AudioClip>();
		XmlNodeList nodes = xmlDoc.SelectNodes("sounds/sound");
		for(int i=0; i<nodes.Count; i++)
		{
			string id = nodes.Item(i).Attributes.GetNamedItem("id").Value;
			string file = nodes.Item(i).Attributes.GetNamedItem("file").Value;
			
			// Indexer assignment means a repeated id keeps the last file listed.
			_audioClips[id] = (AudioClip) Resources.Load(SOUNDS_FOLDER+file);
		}
	}
	
	public void playSound(string id, AudioSource source)
	{
		// The source is stopped first, so an id missing from the table leaves it silent.
		source.Stop();
		
		XmlNode sound = xmlDoc.SelectSingleNode("sounds/sound[@id='"+id+"']");
		if(sound == null)
		{
			return;
		}
		
		source.clip = _audioClips[id];
		
		if(source.clip == null)
		{
			print("ID: "+id+" not found.");
		}
		
		float volume = float.Parse(sound.Attributes.GetNamedItem("volume").Value, System.Globalization.CultureInfo.InvariantCulture);
		float time = float.Parse(sound.Attributes.GetNamedItem("time").Value, System.Globalization.CultureInfo.InvariantCulture);
		// The clip frequency cancels out, leaving delay seconds times 44100 samples; e.g. delay
		// 0.5 gives 22050.
		ulong delaySamples = (ulong) ((float) OUTPUT_RATE / source.clip.frequency * (float.Parse(sound.Attributes.GetNamedItem("delay").Value, System.Globalization.CultureInfo.InvariantCulture) * source.clip.frequency));
		bool loop = sound.Attributes.GetNamedItem("loop").Value.ToLower() == "true";
		
		source.volume = volume;
		source.time = time;
		source.loop = loop;
		source.Play(delaySamples);
	}
	
	/// <summary>
	/// Uses the first idle channel, moved to position; when none is idle the request is dropped.
	/// </summary>
	public void playFreeSound(string id, Vector3 position)
	{
		for(int i=0; i<_channels.Length; i++)
		{
			if(!_channels[i].GetComponent<AudioSource>().isPlaying)
			{
				_channels[i].transform.position = position;
				playSound(id, _channels[i].GetComponent<AudioSource>());
				break;
			}
		}
	}
	
	/// <summary>
	/// Reads only the volume attribute, which MusicManager uses as its fade targets.
	/// </summary>
	public float getVolume(string id)
	{
		XmlNode sound = xmlDoc.SelectSingleNode("sounds/sound[@id='"+id+"']");
		
		float volume = float.Parse(sound.Attributes.GetNamedItem("volume").Value, System.Globalization.CultureInfo.InvariantCulture);
		
		return volume;
	}

}
