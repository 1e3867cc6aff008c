/*
 * Checks the rules under the jobs directly through GameManager statics, the HUD digit panels and
 * the item pools, starting from Level1. Digits reads which sprite each panel image shows, and the
 * asserts compare those against the score, coins and lives.
 */
using System;
using System.Linq;
using Monobehaviours.scenary;
using Monobehaviours.ui;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The rules the jobs rest on: digit panels, score, coins, pools, respawn and game states.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Panel images are listed units first, so the score 42 reads 2, 4, 0, 0, 0, 0.
        /// </summary>
        private static string[] Digits(string path) => Play.Get<DigitPanel>(path).digitPanels.Select(i => i.sprite.name).ToArray();

        [Fact]
        public void DigitPanelsShowUnitsFirstPaddedWithZeroAndNothingBelowOne()
        {
            Play.Level();
            GameManager.CallUpdateScoreAction(42);
            Assert.Equal(new[] {"2", "4", "0", "0", "0", "0"}, Digits("HUD/Score"));
            GameManager.CallUpdateScoreAction(-100);
            // 42 - 100 = -58 is kept as the score, yet every digit shows 0.
            Assert.Equal(-58, GameManager.Score);
            Assert.All(Digits("HUD/Score"), d => Assert.Equal("0", d));
        }

        [Fact]
        public void ScoreWrapsToZeroPastTheTop()
        {
            Play.Level();
            GameManager.CallUpdateScoreAction(999990);
            GameManager.CallUpdateScoreAction(20);
            // 999990 + 20 = 1000010 runs past the six digits, and the score becomes 0, not 10.
            Assert.Equal(0, GameManager.Score);
            Assert.All(Digits("HUD/Score"), d => Assert.Equal("0", d));
        }

        [Fact]
        public void CoinsCountOneACallAndTheHundredthGivesALife()
        {
            Play.Level();
            GameManager.CallUpdateCoinAction(5);
            // The amount passed is not added: a call with 5 counts one coin.
            Assert.Equal(1, GameManager.CoinAmount);
            for (var i = 0; i < 98; i++) GameManager.CallUpdateCoinAction(1);
            Assert.Equal(new[] {"9", "9"}, Digits("HUD/Coins"));
            GameManager.CallUpdateCoinAction(1);
            // The hundredth coin brings the count to 0 and lives from 3 to 4, and the state stays
            // PlayGame.
            Assert.Equal((0, 4), (GameManager.CoinAmount, GameManager.Instance.PlayerLives));
            Assert.Equal(new[] {"0", "0"}, Digits("HUD/Coins"));
            Assert.Equal(GameState.PlayGame, GameManager.State);
        }

        [Fact]
        public void ItemsPoolReusesAFreeChildAndGrowsWhenAllAreBusy()
        {
            Play.Level();
            var pool = Play.Get<ItemsPool>("PointPool");
            var place = Play.Find("CoinBlock").transform;
            for (var i = 0; i < 3; i++) pool.SendItemToSpawnPlacePosition(place);
            // With every child busy, each send adds a child, so three sends leave three.
            Assert.Equal(3, pool.transform.childCount);
            pool.transform.GetChild(1).gameObject.SetActive(false);
            pool.SendItemToSpawnPlacePosition(place);
            // With child 1 switched off, the next send reuses it rather than growing the pool.
            Assert.Equal(3, pool.transform.childCount);
            Assert.All(pool.transform.Cast<Transform>(), t => Assert.True(t.gameObject.activeSelf));
        }

        [Fact]
        public void WithoutACheckpointThePlayerStartsAtTheFixedStart()
        {
            var game = Play.Level();
            game.Execute("move Player 20 0");
            game.Execute("touch Player/HitBoxes/Hitbox Cliff");
            game.Execute("frames 182");
            Assert.Equal(new Vector3(-5, 0, 0), Play.Find("Player").transform.position);
            GameManager.Instance.SetSpawnPosition(new Vector3(7, 0, 0));
            GameManager.ResetPlayerAttributes();
            // After a death without a checkpoint the player starts at (-5, 0), and
            // ResetPlayerAttributes also puts back a spawn point set by hand.
            Assert.Equal(new Vector3(-5, 0, 0), GameManager.RespawnPosition);
        }

        [Fact]
        public void CliffKillsAtOnceWhateverTheSize()
        {
            var game = Play.Level();
            JobTests.Grow(game);
            var line = game.Execute("touch Player/HitBoxes/Hitbox Cliff");
            Assert.Contains("state LiveScreen", line);
            Assert.EndsWith("player gone", line);
            // A big player falling off the cliff dies at once, not shrinking first, and the big
            // flag is cleared.
            Assert.False(Monobehaviours.Player.MariosBody.IsMarioBig);
        }

        [Fact]
        public void ABigPlayerThatDiesComesBackLittle()
        {
            var game = Play.Level();
            JobTests.Grow(game);
            Play.Get<TimePanel>("HUD/Time").timeStart = 1.2f;
            game.Execute("frames 10");
            Assert.True(Monobehaviours.Player.MariosBody.IsMarioBig);
            // A big player killed by the timer is still big ten frames later, and the status line
            // after the reload ends in " small".
            Assert.EndsWith(" small", game.Execute("frames 362"));
        }

        [Fact]
        public void GameStateShowsItsPanelAndAnUnlistedStateThrowsBeforeListeners()
        {
            var game = Play.Level();
            GameManager.Instance.UpdateGameState(GameState.TimeUp);
            Assert.Contains("panel TimeUpPanel", game.Status());
            // A value outside GameState throws, and the panel stays TimeUpPanel.
            Assert.Throws<ArgumentOutOfRangeException>(() => GameManager.Instance.UpdateGameState((GameState) 42));
            Assert.Contains("panel TimeUpPanel", game.Status());
        }
    }
}
