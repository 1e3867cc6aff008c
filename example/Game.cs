/*
 * Runs the game as a console loop driven by typed commands. The constructor resets the host,
 * registers the scenes and loads scene 0. Main then reads lines, hands each to Execute and prints
 * its answer until a quit is requested or input ends. Execute splits a line into words, acts
 * through Host, Find and Frames, and answers with Status, a one-line summary whose fields depend
 * on the scene's name, or with Show for a single object. Find resolves slash-separated names from
 * root objects down through children, and most commands and status fields look objects up through
 * it.
 */
using System;
using System.Globalization;
using System.Linq;
using Audio;
using Monobehaviours.Player;
using Monobehaviours.ui;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The example host: does the engine's part for the game's scenes and runs frames on typed commands.
    /// </summary>
    public class Game
    {
        /// <summary>
        /// Step passed to Host.RunFrame on every frame; 60 frames add up to one second of step
        /// length (60 × 1/60 = 1).
        /// </summary>
        public const float FrameLength = 1f / 60f;

        /// <summary>
        /// Order matters: scenes must be registered before LoadScene(0) can load index 0, which
        /// Scenes.Register gives to the main menu.
        /// </summary>
        public Game()
        {
            Host.Reset();
            Scenes.Register();
            Host.LoadScene(0);
        }

        public bool Ended => Host.QuitRequested;

        public static void Main()
        {
            var game = new Game();
            Console.WriteLine(game.Status());
            string line;
            // ReadLine returns null at the end of input, so piped commands end the loop even if
            // the game never quits.
            while (!game.Ended && (line = Console.ReadLine()) != null)
            {
                // Blank lines are skipped here because Execute reads words[0] and would throw on
                // an empty word list.
                if (line.Trim().Length == 0) continue;
                // A failing command is reported and the loop goes on; anything it changed before
                // throwing stays changed.
                try
                {
                    Console.WriteLine(game.Execute(line));
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
        }

        /// <summary>Runs one command and returns the line it prints.</summary>
        public string Execute(string line)
        {
            // RemoveEmptyEntries keeps runs of spaces from producing empty words; a missing
            // argument word throws IndexOutOfRangeException, which Main prints as an error.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words[0])
            {
                case "frames":
                    // For example "frames 30 RightArrow Space" runs 30 frames with both keys held
                    // in each; key names must match KeyCode members exactly, or Enum.Parse throws.
                    Frames(int.Parse(words[1]), words.Skip(2).Select(Enum.Parse<KeyCode>).ToArray());
                    break;
                case "touch":
                    // Touch and click each run one frame afterwards, while part and move leave
                    // time where it is.
                    Host.Touch(ColliderOf(words[1]), ColliderOf(words[2]));
                    Frames(1);
                    break;
                case "part":
                    Host.Part(ColliderOf(words[1]), ColliderOf(words[2]));
                    break;
                case "click":
                    Find(words[1]).GetComponent<Button>().onClick();
                    Frames(1);
                    break;
                case "move":
                    // Sets the world position with z forced to 0; numbers use the invariant
                    // culture, so "1.5" parses the same under every machine locale.
                    Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), 0);
                    break;
                case "show":
                    return Show(Find(words[1]));
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
            return Status();
        }

        /// <summary>
        /// Stops early once the game has ended, so frames asked for after a quit are not run; a
        /// count of zero or less runs none.
        /// </summary>
        public void Frames(int count, params KeyCode[] held)
        {
            for (var i = 0; i < count && !Ended; i++) Host.RunFrame(FrameLength, held);
        }

        /// <summary>An object by its name, or a path of names for a child; active objects first, and a copy
        /// answers to its original's name.</summary>
        public static GameObject Find(string path)
        {
            // Each name in the path narrows the search: the first among root objects, later ones
            // among the previous match's direct children. Among objects named part or part +
            // "(Clone)", active ones sort first and OrderBy keeps enumeration order among ties, so
            // an inactive template such as Goomba loses to an active copy. Any part with no match
            // throws with the whole path.
            GameObject found = null;
            foreach (var part in path.Split('/'))
            {
                var candidates = found == null
                    ? Host.AllObjects.Where(o => o.transform.parent == null)
                    : found.transform.Cast<Transform>().Select(t => t.gameObject);
                found = candidates.Where(o => o.name == part || o.name == part + "(Clone)")
                    .OrderBy(o => o.activeInHierarchy ? 0 : 1).FirstOrDefault()
                    ?? throw new ArgumentException("no object " + path);
            }
            return found;
        }

        /// <summary>
        /// Only the object's own colliders count, enabled ones first: on Player the enabled 0.8 × 1
        /// box is picked over the disabled 0.8 × 2 one.
        /// </summary>
        private static Collider2D ColliderOf(string path) =>
            Find(path).GetComponents<Collider2D>().OrderBy(c => c.enabled ? 0 : 1).FirstOrDefault() ?? throw new ArgumentException("no collider on " + path);

        private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>What the screen and speakers give: scene, state, HUD, lives, panel, sounds and the player.</summary>
        public string Status()
        {
            // Menus and the sandbox get short lines; any other scene name, such as Level1, falls
            // through to the full HUD line, which expects a MenuIngameManager in the scene.
            var scene = Host.SceneName;
            if (scene == "MainMenu")
                return scene + " | buttons " + string.Join(" ", Host.AllObjects.Where(o => o.GetComponent<Button>() != null).Select(o => o.name));
            if (scene == "CreditsMenu")
            {
                var text = Object.FindObjectOfType<Credits>() is { } credits ? credits.GetComponent<Animator>().speed.ToString(CultureInfo.InvariantCulture) : "-";
                return $"{scene} | roll speed {text} | return text {(Find("MainMenu/Text").GetComponent<Text>().enabled ? "on" : "off")}";
            }
            if (scene == "Sandbox")
                return scene + string.Concat(new[] {"Physics", "Mario", "Kinematic"}.Select(n => " | " + Body(Find(n))));

            var panel = Object.FindObjectOfType<MenuIngameManager>();
            // The first active panel in this order is reported, so the pause menu hides a
            // game-over panel that is also active.
            var showing = new[] {panel._pauseMenu, panel._gameOverPanel, panel._timeUpPanel, panel._livesPanel}.FirstOrDefault(p => p.activeSelf);
            // Lists the names of sounds whose source is playing, in the order of the sounds array;
            // with no AudioManager instance the list is empty and prints as none.
            var sounds = AudioManager.instance == null ? "" : string.Join(",", AudioManager.instance.sounds.Where(s => s._source.isPlaying).Select(s => s.name));
            var player = Object.FindObjectOfType<MariosBody>();
            return $"{scene} | screen {Screen.width}x{Screen.height} {Screen.fullScreenMode} | state {GameManager.State} | score {Digits("HUD/Score")} coins {Digits("HUD/Coins")} time {Digits("HUD/Time")}" +
                   $" | lives {panel._livesPanel.GetComponent<Text>().text ?? "-"} | panel {(showing == null ? "none" : showing.name)}" +
                   $" | sounds {(sounds.Length == 0 ? "none" : sounds)} | player " +
                   (player == null ? "gone" : Body(player.gameObject) + (MariosBody.IsMarioBig ? " big" : " small"));
        }

        /// <summary>
        /// Panels are stored units first, so reversing them puts the highest digit first: if panel
        /// 0 shows sprite 5, panel 1 shows 2 and four more have no sprite, the result is "----25".
        /// </summary>
        private static string Digits(string path) =>
            string.Concat(Find(path).GetComponent<DigitPanel>().digitPanels.Reverse().Select(i => i.sprite == null ? "-" : i.sprite.name));

        private static string Body(GameObject gameObject)
        {
            var body = gameObject.GetComponent<Rigidbody2D>();
            // The Vector2 cast drops z; velocity is added only for objects with a Rigidbody2D, so
            // Sandbox's Kinematic prints none.
            return $"{gameObject.name} {(Vector2) gameObject.transform.position}" + (body == null ? "" : $" v {body.velocity}");
        }

        /// <summary>An object's active flag, position, scale, velocity, switched-off parts and animator.</summary>
        public static string Show(GameObject gameObject)
        {
            var line = $"{Body(gameObject)} active {gameObject.activeSelf} scale {gameObject.transform.localScale}";
            // Only direct children are counted, and each section below is appended only when the
            // object has that part.
            var children = gameObject.transform.Cast<Transform>().ToList();
            if (children.Count > 0) line += $" | children {children.Count}, {children.Count(c => c.gameObject.activeSelf)} active";
            // Only components that are Behaviours can appear here, named by their runtime type.
            var off = gameObject.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name).ToList();
            if (off.Count > 0) line += " | off " + string.Join(",", off);
            if (gameObject.GetComponent<Collider2D>() is { } collider) line += $" | collider offset {collider.offset}";
            if (gameObject.GetComponent<SpriteRenderer>() is { } sprite) line += $" | sprite {sprite.sortingLayerName} alpha {sprite.color.a:0.00}";
            // Searches children too, so StoneBlock reports its Particles child here.
            if (gameObject.GetComponentInChildren<ParticleSystem>() is { } particles) line += " | particles " + (particles.isPlaying ? "playing" : "still");
            if (gameObject.GetComponent<Animator>() is { } animator)
                line += " | animator " + string.Join(" ", animator.parameters.Select(p => $"{p.Key}={Format(p.Value)}")) +
                        (animator.playedState == null ? "" : " state " + animator.playedState);
            return line;
        }

        private static string Format(object value) => value is float f ? f.ToString("0.00", CultureInfo.InvariantCulture) : value.ToString();
    }
}
