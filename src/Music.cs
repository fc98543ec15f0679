using UnityEngine;


public class Music : MonoBehaviour {

	static Music _instance;
	public static Music instance {
		get { return _instance; }
	}
	
	public ObjectListAsset clips;
	
	AudioSource _audioSource;
	

	static int _currentClipNum;
	
	float _volumeScale = 1f;
	
	bool _halted;
	
	void Awake()
	{
		_instance = this;
	}
	
	void OnDestroy()
	{
		_instance = null;
	}
	
	void Start() 
	{
		_audioSource = GetComponent<AudioSource>();
		_currentClipNum = 0;
	}

	public void Play(string clipName = null)
	{
		AudioClip clip = clips.GetObject<AudioClip>(clipName);

		if (_audioSource.clip != clip)
		{
			_audioSource.clip = clip;
		}
		
		SetVolume();
		_audioSource.Play();
		_halted = false;
	}

	void PlayRandom()
	{
		// The integer range excludes its upper bound, so any clip can be drawn. A repeat of the
		// current clip is stepped to the next index, wrapping to 0.
		int clipNum = Random.Range (0,clips.objects.Length);
		if (clipNum == _currentClipNum) 
		{
			clipNum++;
			if (clipNum >= clips.objects.Length)
				clipNum = 0;
		}
		_currentClipNum = clipNum;

		AudioClip clip = (AudioClip)clips.objects[clipNum];
		if (_audioSource.clip != clip)
		{
			_audioSource.clip = clip;
		}
		
		SetVolume();
		_audioSource.Play();
	}
	
	void Update()
	{
		// Whenever nothing is playing, a new random track starts on the next frame, except after
		// Stop or Pause until Play or Resume.
		if (!_halted && !_audioSource.isPlaying)
		{
			PlayRandom();
		}
	}
	
	public void Stop()
	{
		_audioSource.Stop();
		_halted = true;
	}
	
	public void Pause()
	{
		_audioSource.Pause();
		_halted = true;
	}

	public void Resume()
	{
		SetVolume();
		_audioSource.Play();
		_halted = false;
	}

	public void SetVolume()
	{
		_audioSource.volume = _volumeScale * Example.comp.musicVolume;
	}

	public void Mute()
	{
		// Mute only zeroes the volume, and playback continues. Play, PlayRandom and Resume restore
		// the volume through SetVolume.
		_audioSource.volume = 0.0f;
	}

}
