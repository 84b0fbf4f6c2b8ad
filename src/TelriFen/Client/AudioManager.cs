using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TelriFen.Client
{
    public class AudioManager
    {
        private static AudioManager instance;
        List<GameObject> activeSounds;

        private AudioManager()
        {
            activeSounds = new List<GameObject>();
        }

        //shortcut access to master volume.
        public void SetGlobalVolume(float volume)
        {
            // This scales all audio heard by the listener, not just sounds from this class.
            AudioListener.volume = volume;
        }
        //plays a clip once.
        //returns the audio source of the audio.
        public AudioSource PlaySound(AudioClip clip)
        {
            var soundPlayer = new GameObject();
            var audioSource = soundPlayer.AddComponent<AudioSource>();
            audioSource.minDistance = 1;
            audioSource.maxDistance = 500;
            audioSource.rolloffMode = AudioRolloffMode.Linear;
            audioSource.clip = clip;
            audioSource.loop = false;
            audioSource.volume = 1f;
            audioSource.Play();

            //delete the miniGameObject playing the clip after it's finished playing.
            UnityEngine.Object.Destroy(soundPlayer, clip.length);

            // The returned source is destroyed with its GameObject after clip.length seconds, so
            // callers should not keep it past that.
            return audioSource;
        }

        //similar to PlaySound, but plays the audio repeatedly
        //GameObject wrapper is returned instead of the audioSource since we don't need to grab the AudioSource
        //for a looping sound.
        //call DestroySound to turn off this sound.
        public GameObject PlaySoundRepeat(AudioClip clip)
        {
            var soundPlayer = new GameObject();
            var audioSource = soundPlayer.AddComponent<AudioSource>();
            audioSource.clip = clip;
            audioSource.volume = 1;
            audioSource.loop = true;
            audioSource.Play();
            // Tracked here so DestroySound can tell looping sounds apart; anything not in this
            // list is ignored there.
            activeSounds.Add(soundPlayer);
            return soundPlayer;
        }

        //Destroys a looping sound so it stops.
        public void DestroySound(GameObject gameObj)
        {
            //only destroy sounds that were started by PlaySoundRepeat.
            if (activeSounds.Contains(gameObj))
            {
                // Removed from the list before destroying, so the list only ever holds live
                // looping sounds.
                activeSounds.Remove(gameObj);

                UnityEngine.Object.Destroy(gameObj);
            }
        }

        private void DestroyAllSounds()
        {
            foreach (var gameObj in activeSounds)
            {
                UnityEngine.Object.Destroy(gameObj);
            }
            // Cleared after the loop, because removing items inside the foreach would throw
            // InvalidOperationException.
            activeSounds.Clear();
        }

        public static AudioManager GetInstance()
        {
            // Created on the first call; the private constructor keeps this the only instance.
            if (instance == null)
            {
                instance = new AudioManager();
            }
            return instance;
        }
    }
}
