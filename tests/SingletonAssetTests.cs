/*
 * Checks that SingletonScriptableObject<T>.Instance returns the asset of its type placed in
 * Host.Resources and keeps it after those resources are cleared. When no asset exists it throws,
 * and when several exist it logs a warning and returns the first one added.
 */
using System;
using Monobehaviours.ui;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SingletonAssetTests
    {
        /// <summary>
        /// Each scenario uses its own subtype, so an asset kept by one type's Instance cannot leak
        /// into another test.
        /// </summary>
        public class Settings : SingletonScriptableObject<Settings>
        {
        }

        public class Missing : SingletonScriptableObject<Missing>
        {
        }

        public class Doubled : SingletonScriptableObject<Doubled>
        {
        }

        [Fact]
        public void LoadsTheOneAssetFromResourcesAndKeepsIt()
        {
            Host.Reset();
            var asset = ScriptableObject.CreateInstance<Settings>();
            Host.Resources.Add(asset);
            Assert.Same(asset, Settings.Instance);
            // After clearing, the second read can only return the kept asset, not a new lookup
            // result.
            Host.Resources.Clear();
            Assert.Same(asset, Settings.Instance);
        }

        [Fact]
        public void NoAssetThrowsAndSeveralWarnAndTakeTheFirst()
        {
            Host.Reset();
            // Nothing of type Missing has been added, so the lookup finds no asset.
            Assert.Throws<Exception>(() => Missing.Instance);
            var first = ScriptableObject.CreateInstance<Doubled>();
            Host.Resources.Add(first);
            Host.Resources.Add(ScriptableObject.CreateInstance<Doubled>());
            Doubled found = null;
            Assert.Contains("multiple instance found", Play.Log(() => found = Doubled.Instance));
            Assert.Same(first, found);
        }
    }
}
