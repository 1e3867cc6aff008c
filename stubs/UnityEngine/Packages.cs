// Stand-in for the engine packages that src/ names (UI, scene management, playables, timeline, rendering,
// Cinemachine); not those packages. Directors keep time and bindings; nothing is animated or rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.QueueLoad(sceneBuildIndex);

        public static void LoadScene(string sceneName) => Host.QueueLoad(sceneName);

        public static Scene GetActiveScene() => new Scene {name = Host.SceneName, buildIndex = Host.SceneIndex};
    }
}

namespace UnityEngine.Playables
{
    public struct PlayableBinding
    {
        public string streamName { get; internal set; }
        public Object sourceObject { get; internal set; }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public virtual double duration => 0;
        public virtual IEnumerable<PlayableBinding> outputs => Enumerable.Empty<PlayableBinding>();
    }

    public enum PlayState
    {
        Paused,
        Playing
    }

    public class PlayableDirector : Behaviour
    {
        private Dictionary<Object, Object> _bindings = new Dictionary<Object, Object>();

        public PlayableAsset playableAsset;
        /// <summary>
        /// Stored but never acted on: nothing starts playing on awake, unlike Unity, where a
        /// director with this set begins playing as it awakes.
        /// </summary>
        public bool playOnAwake = true;
        public double time;
        public PlayState state { get; private set; }
        public double duration => playableAsset == null ? 0 : playableAsset.duration;

        public event Action<PlayableDirector> stopped;

        public void SetGenericBinding(Object key, Object value) => _bindings[key] = value;

        public Object GetGenericBinding(Object key) => _bindings.TryGetValue(key, out var value) ? value : null;

        public void Play()
        {
            time = 0;
            state = PlayState.Playing;
        }

        internal void Advance(float deltaTime)
        {
            if (state != PlayState.Playing) return;
            time += deltaTime;
            if (time < duration) return;
            state = PlayState.Paused;
            stopped?.Invoke(this);
        }

        internal override void AfterClone() => _bindings = new Dictionary<Object, Object>(_bindings);
    }
}

namespace UnityEngine.Timeline
{
    public class TrackAsset : PlayableAsset
    {
    }

    /// <summary>A fixed duration and named tracks, one output each.</summary>
    public class TimelineAsset : PlayableAsset
    {
        private readonly List<TrackAsset> _tracks = new List<TrackAsset>();

        public double fixedDuration;

        public override double duration => fixedDuration;

        public override IEnumerable<PlayableBinding> outputs =>
            _tracks.Select(t => new PlayableBinding {streamName = t.name, sourceObject = t});

        public TrackAsset CreateTrack(string trackName)
        {
            var track = CreateInstance<TrackAsset>();
            track.name = trackName;
            _tracks.Add(track);
            return track;
        }
    }
}

namespace UnityEngine.Rendering
{
    internal static class Placeholder
    {
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public bool PreviousStateIsValid = true;
    }
}
