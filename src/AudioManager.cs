/*
 * Keeps one scene-wide audio player: a singleton whose music and sound-effect tables are searched
 * by name. Music plays through musicSource one clip at a time, and effects play as one-shots on
 * sfxSource. Effects flagged hasCooldown are throttled through a static table of last play times,
 * filled in Start, so such a clip cannot play again until its previous play has run its full
 * length.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public Sound[] musicSounds, sfxSounds;
    public AudioSource musicSource, sfxSource;
    static Dictionary<string, float> soundTimerDictionary;

    void Awake()
    {
        // A second instance destroys only this component, not its GameObject, and the first
        // instance stays registered.
        if(instance != null)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
    }

    void Start()
    {
        PlayMusic("BackGround");
        // Entries start at 0, so a throttled 0.5 s clip stays silent until Time.time passes 0.5.
        soundTimerDictionary = new Dictionary<string, float>();
        foreach (Sound sound in sfxSounds)
        {
            if (sound.hasCooldown)
            {
                soundTimerDictionary[sound.name] = 0f;
            }
        }
    }
    public void PlayMusic(string name)
    {
        Sound sound = Array.Find(musicSounds, x => x.name == name);
        if(sound == null)
        {
            Debug.Log("Sound not found");
        }
        else
        {
            musicSource.clip = sound.clip;
            musicSource.Play();
        }
    }
    public void StopMusic(string name)
    {
        Sound sound = Array.Find(musicSounds, x => x.name == name);
        if (sound == null)
        {
            Debug.Log("Sound not found");
        }
        else
        {
            musicSource.clip = sound.clip;
            musicSource.Stop();
        }
    }
    public void PlayInpact(Action callBack)
    {
        PlaySFXMusic("Inpact");
        callBack?.Invoke();
    }
    public void PlaySFXMusic(string name)
    {
        Sound sound = Array.Find(sfxSounds, x => x.name == name);
        if (sound == null)
        {
            Debug.Log("Sound not found");
            return;
        }

        if (!CanPlaySound(sound))
            return;
        sfxSource.PlayOneShot(sound.clip); 
    }
    private static bool CanPlaySound(Sound sound)
    {
        if (soundTimerDictionary.ContainsKey(sound.name))
        {
            float lastTimePlayed = soundTimerDictionary[sound.name];
            if (lastTimePlayed + sound.clip.length < Time.time)
            {
                soundTimerDictionary[sound.name] = Time.time;
                return true;
            }
            return false;
        }
        // Effects without a cooldown entry always play.
        return true;
    }
}
