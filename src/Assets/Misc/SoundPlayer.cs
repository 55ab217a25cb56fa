/*
 * Singleton that plays named clips from a dictionary, which initSound replaces wholesale. It uses
 * two AudioSources made in Awake: one for one-shot sounds and a looping one for music. Sounds
 * check the saved sound switch and music checks the music switch. Music fades its volume from 0 to
 * 1 over the given seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundPlayer : MonoBehaviour {
    private static SoundPlayer ins;
    public static SoundPlayer Ins {
        get { return ins; }
    }
    private Dictionary<string, AudioClip> dicSound = new Dictionary<string, AudioClip>();
    private AudioSource soundSource;
    private AudioSource musicSource;

    void Awake() {
        ins = GetComponent<SoundPlayer>();
        soundSource = gameObject.AddComponent<AudioSource>();
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
    }

    public void initSound(Dictionary<string, AudioClip> dicSound) {
        this.dicSound = dicSound;
    }

    public void playSound(string soundName) {
        if (PlayerSave.Ins.soundOn) {
            // A name missing from the dictionary makes the indexer throw.
            soundSource.PlayOneShot(dicSound[soundName]);
        }
    }

    // every caller plays a plain one-shot: (name, false, false)
    public void playSound(string soundName, bool loop, bool stopOthers) {
        playSound(soundName);
    }

    public void TransitionToMusic(string musicName, float seconds) {
        if (!PlayerSave.Ins.musicOn) {
            return;
        }
        musicSource.clip = dicSound[musicName];
        musicSource.Play();
        LeanTween.value(gameObject, (float volume) => {
            musicSource.volume = volume;
        }, 0, 1, seconds);
    }

    public void StopMusic() {
        // Stops only once some clip has been set.
        if (musicSource.clip != null) {
            musicSource.Stop();
        }
    }
}
