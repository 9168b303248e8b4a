/*
 * Plays one looping background track on this object's AudioSource and short effects on pooled
 * child objects, all keyed by file name under the Audio resources folder. The sound and music
 * switches persist in PlayerPrefs. There, 0 means on, since GetInt returns 0 for an unset key.
 * Play tracks live effects per name in _audioCount and idle ones in _audioPool. Recycle moves a
 * Sound from the first to the second, so a recycled Sound must have come through Play.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour 
{
    private static AudioManager instance;
    public static AudioManager Instance
    {
        get { return instance; } 
    }
	private string _audioPath = "Audio/";
	private string _audioSwitchKey = "audioSwitch";
	private string _musicSwitchKey = "ausicSwitch";

    /// <summary>
    /// Effects now playing, per name, oldest first; Play keeps each list at five or fewer.
    /// </summary>
    private Dictionary<string, List<Sound>> _audioCount = new Dictionary<string, List<Sound>>();
    /// <summary>
    /// Finished Sound objects per name, waiting for Play to reuse them.
    /// </summary>
    private Dictionary<string, List<Sound>> _audioPool = new Dictionary<string, List<Sound>>();


    private AudioSource _mSource;
    private Transform _transform;

    public int AudioSwitch //音效开关
    {
        get { return PlayerPrefs.GetInt(_audioSwitchKey); }
        set { PlayerPrefs.SetInt(_audioSwitchKey, value); }
    }
	public int MusicSwitch //音乐开关
	{
        get { return PlayerPrefs.GetInt(_musicSwitchKey); }
		set {
            PlayerPrefs.SetInt(_musicSwitchKey, value);
            if (value == 0)
                _mSource.Play();
            else
                _mSource.Stop();
        }
	}

    void Awake()
    {
        if (instance != null && instance != this)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        else
        {
            instance = this;
        }

        _transform = transform;
        _mSource = _transform.GetComponent<AudioSource>();
        if (_mSource == null)
        {
            _mSource = gameObject.AddComponent<AudioSource>();
            _mSource.loop = true;
        }

    }

    public void StopBG()
    {
        _mSource.Stop();
    }
    public void PlayBG(string p_fileName)
    {
        // Reloads only when the name differs from the current clip, so calling PlayBG again with
        // the playing track doesn't restart it. The clip is swapped even while music is off, so it
        // is ready when MusicSwitch turns it on.
        if (_mSource.clip == null || p_fileName != _mSource.clip.name)
        {
            AudioClip _audioClip = Resources.Load(_audioPath + p_fileName) as AudioClip;
            _mSource.clip = _audioClip;
            if (MusicSwitch == 0)
                _mSource.Play();
        }

    }
    public void Play(string p_fileName)
    {
        this.Play(p_fileName, null, 1);
    }
    public void Play(string p_fileName, Transform p_emitter)
    {
        this.Play(p_fileName, p_emitter, 1);
    }
    public void Play(string p_fileName, float p_volume)
    {
        this.Play(p_fileName, null, p_volume);
    }
    public void Play(string p_fileName, Transform p_emitter, float p_volume)
    {

        if (!_audioCount.ContainsKey(p_fileName))
        {
            _audioCount.Add(p_fileName, new List<Sound>());
        }

        if (AudioSwitch != 0)
            return;

        // With five of this name already live, the oldest is asked to recycle first; e.g. a sixth
        // quick call for the same name cuts off the first.
        if (_audioCount[p_fileName].Count >= 5)
        {
            _audioCount[p_fileName][0].Recycle();
        }

        Sound _tempSound;
        if (!_audioPool.ContainsKey(p_fileName) || _audioPool[p_fileName].Count <= 0)
        {

            AudioClip _tempAudioClip = Resources.Load(_audioPath + p_fileName) as AudioClip;
            // The object is named after the clip, and Recycle keys both dictionaries by that
            // object name, so pooling matches Play's key only when p_fileName equals the clip's
            // name.
            GameObject _tempAudioObject = new GameObject(_tempAudioClip.name);
            // Only a new object takes p_emitter and p_volume; a pooled one is reused with the
            // parent and volume it was created with.
            _tempAudioObject.transform.parent = p_emitter != null ? p_emitter : _transform;
            _tempAudioObject.transform.localPosition = Vector3.zero;
            AudioSource _tempAudioSource = _tempAudioObject.AddComponent<AudioSource>();
            _tempAudioSource.spatialBlend = 0;
            _tempAudioSource.maxDistance = 20;//最大距离 
            _tempAudioSource.clip = _tempAudioClip;
            _tempAudioSource.volume = p_volume;
            _tempAudioSource.loop = false;
            _tempSound = _tempAudioObject.AddComponent<Sound>();
            _tempSound.Init(_tempAudioSource);

            _tempAudioSource = null;
            _tempAudioObject = null;
            _tempAudioClip = null;

        }
        else
        {
            _tempSound = _audioPool[p_fileName][0];
            _audioPool[p_fileName].RemoveAt(0);
            _tempSound.Play();
        }
            
        _audioCount[p_fileName].Add(_tempSound);
    }

    public void Recycle(Sound p_source)
    {
        if (!_audioPool.ContainsKey(p_source.name))
        {
            _audioPool.Add(p_source.name, new List<Sound>());
        }

        _audioCount[p_source.name].Remove(p_source);
        _audioPool[p_source.name].Add(p_source);
    }

}
