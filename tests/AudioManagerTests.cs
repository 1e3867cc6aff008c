/*
 * Checks AudioManager from outside, through the AudioSource that each Sound gets on the manager's
 * own object. The checks cover the looping background music starting once the scene has run a
 * frame, and play, pause, unpause and stop working as groups. They also cover the death cue,
 * swapping the background clip, the warning for an unknown name, and a second manager in the same
 * scene removing itself so the first stays the instance.
 */
using System.Linq;
using Audio;
using Monobehaviours.Audio;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class AudioManagerTests
    {
        /// <summary>
        /// Three sounds, each at volume 0.5 and pitch 1, with only the first one, the background
        /// music, set to loop; the name lets two managers share a scene.
        /// </summary>
        private static AudioManager Manager(string name = "Audio")
        {
            var manager = new GameObject(name).AddComponent<AudioManager>();
            manager.sounds = new[] {"BackgroundWorldMusic", "Death", "CoinClip"}
                .Select(n => new Sound {name = n, clip = new AudioClip(n), volumen = 0.5f, pitch = 1f}).ToArray();
            manager.sounds[0].loop = true;
            return manager;
        }

        /// <summary>
        /// Lists playing sounds in the order of the sounds array, so the expected arrays below
        /// follow that order rather than the order of the calls.
        /// </summary>
        private static string[] Playing(AudioManager manager) =>
            manager.sounds.Where(s => s._source.isPlaying).Select(s => s.name).ToArray();

        [Fact]
        public void PlaysStopsPausesAndSwapsSoundsByName()
        {
            AudioManager manager = null;
            Play.Scene(() => manager = Manager());
            Assert.Equal(3, manager.GetComponents<AudioSource>().Length);
            // The music is checked only after one frame has run, so the background track starts
            // during that frame rather than when the component is added.
            Host.RunFrame(1 / 60f, new KeyCode[0]);
            Assert.Equal(new[] {"BackgroundWorldMusic"}, Playing(manager));

            manager.Play("CoinClip");
            manager.PauseCurrentAudio();
            manager.Play("Death");
            manager.UnPauseAudio();
            // Pausing takes in the music and CoinClip, Death starts after the pause, and unpausing
            // brings the paused ones back, so all three play together.
            Assert.Equal(new[] {"BackgroundWorldMusic", "Death", "CoinClip"}, Playing(manager));
            manager.StopCurrentAudio();
            // After a stop, unpause has nothing to resume.
            manager.UnPauseAudio();
            Assert.Empty(Playing(manager));

            manager.Play("CoinClip");
            // DeathAudio leaves Death as the only playing sound, so it also stops the CoinClip
            // that was just started.
            manager.DeathAudio();
            Assert.Equal(new[] {"Death"}, Playing(manager));

            var underground = new AudioClip("Underground");
            manager.ChangeBackgroundClip(underground);
            var music = manager.sounds[0]._source;
            Assert.Same(underground, music.clip);
            Assert.True(music.isPlaying && music.loop);
            // The new clip plays on the same source and keeps its loop flag and its 0.5 volume.
            Assert.Equal(0.5f, music.volume);
        }

        [Fact]
        public void UnknownNameWarnsAndPlaysNothing()
        {
            AudioManager manager = null;
            Play.Scene(() => manager = Manager());
            var log = Play.Log(() => manager.Play("Trumpet"));
            Assert.Contains("Sound: Trumpet not found!", log);
            Assert.Empty(Playing(manager));
        }

        [Fact]
        public void SecondManagerDestroysItself()
        {
            AudioManager first = null, second = null;
            Play.Scene(() =>
            {
                first = Manager();
                second = Manager("Audio2");
            });
            Assert.Same(first, AudioManager.instance);
            Assert.True(second == null);
            // Every source belongs to the first manager's object, so the destroyed second manager
            // left no sources behind on it.
            Assert.All(first.sounds, s => Assert.Same(first.gameObject, s._source.gameObject));
        }
    }
}
