using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

// The scripts keep statics for a whole play session, so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts scenes the way the example host does, and reads what the scripts log.</summary>
    public static class Play
    {
        /// <summary>A fresh host on one scene built by the test, awakened as a loaded scene is.</summary>
        public static void Scene(Action build)
        {
            Host.Reset();
            Host.RegisterScene(9, "Test", build);
            Host.LoadScene(9);
        }

        /// <summary>Level1 from the main menu's Start button, one frame run.</summary>
        public static Game Level()
        {
            var game = new Game();
            game.Execute("click Start");
            game.Execute("frames 1");
            return game;
        }

        public static GameObject Find(string path) => Game.Find(path);

        public static T Get<T>(string path) => Game.Find(path).GetComponent<T>();

        public static string Log(Action action)
        {
            var before = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(before);
            }
            return log.ToString();
        }
    }
}
