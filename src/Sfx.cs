/*
 * Plays named sound effects through the object's AudioSource, looking clips up in an
 * ObjectListAsset. Other code reaches it through the static instance.
 */
using UnityEngine;

/// <summary>
/// Sfx script.
/// </summary>
public class Sfx : MonoBehaviour {

	static Sfx _instance;
	public static Sfx instance { get { return _instance; } }

	public ObjectListAsset clips;

	private AudioSource _audioSource;
	private float _volumeScale = 1.0f;
		
	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}

	// Use this for initialization
	void Start () 
	{
		_audioSource = GetComponent<AudioSource>();
	}

	/// <summary>
	/// An unknown clip name plays nothing. Start must have set _audioSource first. The volume is
	/// _volumeScale times Example.comp.sfxVolume; for example, 1.0 × 0.5 gives 0.5.
	/// </summary>
	public void Play(string clipName)
	{
		AudioClip clip = clips.GetObject<AudioClip>(clipName);

		if(clip != null)
		{
			float volume = _volumeScale * Example.comp.sfxVolume;

			_audioSource.PlayOneShot(clip, volume);
		}
	}
}
