/*
 * Keeps one scene-wide audio player: the first instance becomes the static instance and later
 * copies destroy themselves. Awake gives each configured Sound its own AudioSource with that
 * entry's clip, volume, pitch and loop settings, and Start begins the background track. Other
 * scripts play sounds by name through instance. The stop, pause and resume calls sweep every
 * entry, and each Sound's IsPaused flag marks which ones a resume should restart.
 */
using System;
using Monobehaviours.Audio;
using UnityEngine;

namespace Audio
{
    public class AudioManager : MonoBehaviour
    {
        public Sound[] sounds;
        public static AudioManager instance;

        private const string BackgroundMusicName = "BackgroundWorldMusic";
        private const string DeathClipName = "Death";

        private void Awake()
        {
            if (instance == null) instance = this;
            else
            {
                Destroy(gameObject);
                // Returning here keeps a duplicate from adding AudioSources while it is being
                // destroyed.
                return;
            }

            foreach (var s in sounds)
            {
                s._source = gameObject.AddComponent<AudioSource>();
                s._source.clip = s.clip;
                s._source.volume = s.volumen;
                s._source.pitch = s.pitch;
                s._source.loop = s.loop;
            }
        }

        void Start()
        {
            Play(BackgroundMusicName);
        }

        public void Play(string clipName)
        {
            var s = FindSound(clipName);
            // FindSound already logs a warning for the missing name, so an unknown clip is skipped
            // here without error.
            if (s == null) return;
            s._source.Play();
            s.IsPaused = false;
        }

        public void StopCurrentAudio()
        {
            foreach (var s in sounds)
            {
                if (s == null || !s._source.isPlaying) continue;
                s._source.Stop();
            }
        }
        
        public void PauseCurrentAudio()
        {
            foreach (var s in sounds)
            {
                if (s == null || !s._source.isPlaying) continue;
                s._source.Pause();
                s.IsPaused = true;
            }
        }
        
        public void UnPauseAudio()
        {
            foreach (var s in sounds)
            {
                // A sound resumes only if it is not playing and its flag is still set from
                // PauseCurrentAudio; Play clears the flag, so a sound started again is left alone.
                if (s == null || s._source.isPlaying || !s.IsPaused) continue;
                s._source.UnPause();
                s.IsPaused = false;
            }
        }

        public Sound FindSound(string soundName)
        {
            var s = Array.Find(sounds, sound => sound.name == soundName);
            if (s == null) Debug.LogWarning("Sound: " + soundName + " not found!");
            return s;
        }

        public void DeathAudio()
        {
            instance.StopCurrentAudio();
            instance.Play(DeathClipName);
        }

        public void ChangeBackgroundClip(AudioClip newClip)
        {
            var backgroundMusicFind = Array.Find(sounds, s => s.name == BackgroundMusicName);
            backgroundMusicFind._source.Stop();
            backgroundMusicFind._source.clip = newClip;
            backgroundMusicFind._source.Play();
        }
    }
}
