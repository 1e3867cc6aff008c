// Stand-in for the Unity engine (not the engine): time, input, animator, audio, sprites, particles, screen,
// application, resources, log and editor attributes. It keeps state; it plays, draws and animates nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;

        public static float time => (float) now;
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float length)
        {
            deltaTime = length * timeScale;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0;
            timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        None,
        Space,
        Return,
        Escape,
        P,
        LeftShift,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Input
    {
        private static HashSet<KeyCode> _held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _last = new HashSet<KeyCode>();

        internal static void NextFrame(IEnumerable<KeyCode> held)
        {
            _last = _held;
            _held = new HashSet<KeyCode>(held);
        }

        public static bool anyKey => _held.Count > 0;
        public static bool GetKey(KeyCode key) => _held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => _held.Contains(key) && !_last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !_held.Contains(key) && _last.Contains(key);

        /// <summary>The one button is "Jump", on Space.</summary>
        public static bool GetButton(string buttonName) => buttonName == "Jump" && GetKey(KeyCode.Space);
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);
        public static bool GetButtonUp(string buttonName) => buttonName == "Jump" && GetKeyUp(KeyCode.Space);

        /// <summary>
        /// Here an axis other than Horizontal or Vertical reads 0, and the button methods know only
        /// Jump; Unity throws ArgumentException for names not set up in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.LeftArrow);
            return axisName == "Vertical" ? Axis(KeyCode.UpArrow, KeyCode.DownArrow) : 0f;
        }

        private static float Axis(KeyCode positive, KeyCode negative) => (GetKey(positive) ? 1f : 0f) - (GetKey(negative) ? 1f : 0f);
    }

    public class Animator : Behaviour
    {
        private static readonly Dictionary<string, int> Hashes = new Dictionary<string, int>();
        private Dictionary<int, object> _parameters = new Dictionary<int, object>();

        public float speed = 1f;

        /// <summary>The state that Play was last given.</summary>
        public string playedState;

        public static int StringToHash(string parameterName)
        {
            // Ids are handed out in first-use order from 1 and shared by all animators, unlike
            // Unity, which hashes the name itself.
            if (!Hashes.TryGetValue(parameterName, out var hash)) Hashes[parameterName] = hash = Hashes.Count + 1;
            return hash;
        }

        /// <summary>The parameters set so far, by name; a set trigger reads true.</summary>
        public IEnumerable<KeyValuePair<string, object>> parameters =>
            Hashes.Where(h => _parameters.ContainsKey(h.Value)).Select(h => new KeyValuePair<string, object>(h.Key, _parameters[h.Value]));

        public void SetBool(int id, bool value) => _parameters[id] = value;
        public void SetBool(string parameterName, bool value) => SetBool(StringToHash(parameterName), value);
        public bool GetBool(int id) => _parameters.TryGetValue(id, out var value) && value is bool b && b;
        public bool GetBool(string parameterName) => GetBool(StringToHash(parameterName));
        public void SetFloat(int id, float value) => _parameters[id] = value;
        public float GetFloat(int id) => _parameters.TryGetValue(id, out var value) && value is float f ? f : 0f;
        public float GetFloat(string parameterName) => GetFloat(StringToHash(parameterName));
        public void SetTrigger(int id) => _parameters[id] = true;
        public void Play(string stateName) => playedState = stateName;

        internal override void AfterClone() => _parameters = new Dictionary<int, object>(_parameters);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name = null) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        private bool _paused;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            _paused = false;
        }

        public void Pause()
        {
            _paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= _paused;
            _paused = false;
        }

        public void Stop() => isPlaying = _paused = false;
    }

    public class Sprite : Object
    {
        public Sprite(string name = null) => this.name = name;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        private float _startLifetime = 5f;

        public bool isPlaying { get; private set; }
        public MainModule main => new MainModule(this);

        public void Play() => isPlaying = true;

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system) => _system = system;

            public MinMaxCurve startLifetime
            {
                get => new MinMaxCurve {constantMax = _system._startLifetime};
                set => _system._startLifetime = value.constantMax;
            }
        }

        public struct MinMaxCurve
        {
            public float constantMax;

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve {constantMax = constant};
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public enum FullScreenMode
    {
        ExclusiveFullScreen,
        FullScreenWindow,
        MaximizedWindow,
        Windowed
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height stay 0 until SetResolution is called, while Unity reports the actual
        /// window size.
        /// </summary>
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static FullScreenMode fullScreenMode { get; private set; }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }
    }

    public static class Application
    {
        /// <summary>Tells the host to end.</summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Resources
    {
        /// <summary>
        /// The path is ignored and every host resource of type T is returned, while Unity loads
        /// only assets under that path in a Resources folder.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object => Host.Resources.OfType<T>().ToArray();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }
}
