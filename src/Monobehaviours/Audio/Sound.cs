/*
 * Holds one named sound's inspector settings; AudioManager creates its AudioSource at startup and
 * reads IsPaused to decide which sounds to resume.
 */
using System;
using UnityEngine;

namespace Monobehaviours.Audio
{
    [Serializable]
    public class Sound
    {
        public string name;
        public AudioClip clip;

        [Range(0f, 1f)]
        public float volumen;

        [Range(0.1f, 3f)]
        public float pitch;

        public bool loop;
        
        private bool isPaused;
         public bool IsPaused
         {
             get => isPaused;
             set => isPaused = value;
         }
         [HideInInspector]
         public AudioSource _source;
    }
}
