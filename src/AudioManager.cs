using System;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Singleton sound player: each named Sound gets its own AudioSource on this object, all routed
/// through one mixer group.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioMixerGroup mixerGroup;

    public Sound[] sounds;

    void Awake()
    {
        // The first instance to wake is kept across scene loads; any later copy destroys its own
        // GameObject.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        // One AudioSource per Sound lets several sounds play at once, each keeping its own clip
        // and loop setting.
        foreach(Sound s in sounds)
        {
            s.source = gameObject.AddComponent<AudioSource>();
            s.source.clip = s.clip;

            s.source.loop = s.loop;

            s.source.outputAudioMixerGroup = mixerGroup;
        }
    }

    public void Play(string sound) //This function is called anytime we want to play a sound
    {
        Sound s = Array.Find(sounds, item => item.name == sound); //Look for any sound in our array with the name entered
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!"); //Warn if the sound isnt found
            return;
        }

        // The randomizing factor is centred on 1, e.g. volume 1 with variance 0.2 ends up between
        // 0.9 and 1.1.
        s.source.volume = s.volume * (1f + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f)); //This is so that each time you play a sound, it is slighlt randomized
        s.source.pitch = s.pitch * (1f + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f)); //This is so that each time you play a sound, it is slighlt randomized

        s.source.Play(); //Play the sound
    }
    public void Pause(string sound) //This function is called anytime we want to pause a sound
    {
        Sound s = Array.Find(sounds, item => item.name == sound); //Look for any sound in our array with the name entered
        if (s == null)
        {
            Debug.LogWarning("Sound: " + sound + " not found!"); //Warn if the sound isnt found
            return;
        }

        s.source.volume = s.volume * (1f + UnityEngine.Random.Range(-s.volumeVariance / 2f, s.volumeVariance / 2f)); //This is so that each time you play a sound, it is slighlt randomized
        s.source.pitch = s.pitch * (1f + UnityEngine.Random.Range(-s.pitchVariance / 2f, s.pitchVariance / 2f)); //This is so that each time you play a sound, it is slighlt randomized

        s.source.Pause(); //Pause the sound
    }
}
