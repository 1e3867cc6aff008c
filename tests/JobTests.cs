/*
 * Plays each job of the example host through Game.Execute text commands: click a button, run
 * frames while holding keys, touch or part two objects by path, or move an object. Each command
 * returns a status line that gives the state, score, coins, time, lives, panel, the sounds playing
 * and the player's size. Around those commands the tests read components, animator values and
 * GameManager statics. Grow and Spawn chain the commands that make the player big and that release
 * the first enemy, and RuleTests reuses Grow too. Most tests start from Play.Level, so they begin
 * on Level1 with the player at (-5, 0).
 */
using System.Linq;
using Audio;
using Cinemachine;
using Example;
using Monobehaviours.Player;
using Monobehaviours.ui;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>One test for each job of shared/jobs.md that the example host plays.</summary>
    public class JobTests
    {
        /// <summary>
        /// The player collider used for pickups, enemies, the spawner, the cliff, the checkpoint
        /// and the pipes.
        /// </summary>
        private const string Hitbox = "Player/HitBoxes/Hitbox";

        private static bool Playing(string sound) => AudioManager.instance.FindSound(sound)._source.isPlaying;

        /// <summary>
        /// Hitting MushroomBlock from below, then waiting 60 frames, lets the mushroom finish
        /// rising and get its collider before the player touches it. This leaves the player big.
        /// </summary>
        internal static void Grow(Game game)
        {
            game.Execute("touch Player/Head MushroomBlock");
            game.Execute("frames 60");
            game.Execute("touch Player MushroomPool/Mushroom");
        }

        /// <summary>
        /// One frame after the spawner is touched, the first enemy is child 0 of EnemyPool; the
        /// paths below call it Goomba.
        /// </summary>
        internal static GameObject Spawn(Game game)
        {
            game.Execute("touch " + Hitbox + " Spawner");
            game.Execute("frames 1");
            return Play.Find("EnemyPool").transform.GetChild(0).gameObject;
        }

        [Fact]
        public void MainMenuStartResetsAndLoadsTheLevelAndQuitEnds()
        {
            var game = new Game();
            GameManager.ChangeScoreAmount(500);
            GameManager.AddOneCoin(1);
            Assert.StartsWith("Level1 |", game.Execute("click Start"));
            // Start clears the score and coins set in the menu beforehand and gives three lives
            // again.
            Assert.Equal((0, 0, 3), (GameManager.Score, GameManager.CoinAmount, GameManager.Instance.PlayerLives));
            Assert.Equal(new Vector3(-5, 0, 0), GameManager.RespawnPosition);

            var menu = new Game();
            menu.Execute("click Quit");
            Assert.True(menu.Ended);
        }

        [Fact]
        public void LevelStartsWithMusicHudCameraAndPlayer()
        {
            var game = new Game();
            game.Execute("click Start");
            // Score set after the level starts shows on the next status line padded to six digits,
            // 300 as 000300. The time reads 299 and lives show "-" while playing.
            GameManager.ChangeScoreAmount(300);
            var line = game.Execute("frames 1");
            Assert.Contains("state PlayGame | score 000300 coins 00 time 299 | lives - | panel none | sounds BackgroundWorldMusic |", line);
            Assert.Equal((256, 240, FullScreenMode.FullScreenWindow), (Screen.width, Screen.height, Screen.fullScreenMode));
            var camera = Play.Get<CinemachineVirtualCamera>("VirtualCamera2");
            // The virtual camera begins with no valid previous state, at x -2 while the player
            // stands at -5.
            Assert.False(camera.PreviousStateIsValid);
            Assert.Equal(new Vector3(-2, 0, 0), camera.transform.position);
            Assert.Equal(new Vector3(-5, 0, 0), Play.Find("Player").transform.position);
        }

        [Fact]
        public void RunSetsSpeedFlipsAndEasesWithShiftOnTheGround()
        {
            var game = Play.Level();
            var body = Play.Get<Rigidbody2D>("Player");
            // Two frames of LeftArrow give the walking speed of -3 and flip the player by setting
            // scale x to -1.
            game.Execute("frames 2 LeftArrow");
            Assert.Equal(-3f, body.velocity.x);
            Assert.Equal(-1f, Play.Find("Player").transform.localScale.x);
            game.Execute("frames 10 RightArrow LeftShift");
            // Moving the player up to y 5 puts it in the air, where two frames with shift ease the
            // speed only part way, to between 3.5 and 9.
            game.Execute("move Player -5 5");
            game.Execute("frames 2 RightArrow LeftShift");
            var eased = body.velocity.x;
            Assert.InRange(eased, 3.5f, 9f);
            game.Execute("frames 30 RightArrow LeftShift");
            // Thirty more frames in the air leave the speed exactly as it was, so the shift easing
            // only runs on the ground.
            Assert.Equal(eased, body.velocity.x);
            game.Execute("move Player -5 0");
            game.Execute("frames 30 RightArrow LeftShift");
            // Back on the ground at y 0, shift reaches the run speed of 10, and the animator's
            // horizontal float follows it.
            Assert.Equal(10f, body.velocity.x, 2);
            Assert.Equal(10f, Play.Get<Animator>("Player").GetFloat("horizontal"), 2);
            game.Execute("frames 70 RightArrow");
            // Seventy frames without shift ease the speed back down to the walking 3.
            Assert.Equal(3f, body.velocity.x, 2);
        }

        [Fact]
        public void JumpFromTheGroundOnlyWithSoundOnRelease()
        {
            var game = Play.Level();
            var body = Play.Get<Rigidbody2D>("Player");
            game.Execute("frames 2 Space");
            // Pressing Space sets the jump speed of 1.8 at once, but the JumpSmall sound waits
            // until the key is released.
            Assert.Equal(1.8f, body.velocity.y);
            Assert.False(Playing("JumpSmall"));
            game.Execute("frames 2");
            Assert.True(Playing("JumpSmall"));
            // 1.8 - 9.81 / 60 = 1.6365: after two frames without the key, the speed is down by a
            // single gravity step of 1/60 s.
            Assert.Equal(1.8f - 9.81f / 60, body.velocity.y, 3);

            game.Execute("move Player -5 5");
            game.Execute("frames 1");
            // The player is placed in the air and falling at -1 before Space is held.
            body.velocity = new Vector2(0, -1);
            game.Execute("frames 1 Space");
            game.Execute("frames 1 Space");
            // -1 - 2 * 9.81 * 1.5 / 60 = -1.4905, two steps of gravity scaled by 1.5, so holding
            // Space in the air adds no jump.
            Assert.Equal(-1f - 2 * 9.81f * 1.5f / 60, body.velocity.y, 3);
        }

        [Fact]
        public void TimeCountsDownAndRunningOutKillsOnce()
        {
            var game = Play.Level();
            // Sixty frames take the displayed time from 299 to 296.
            Assert.Contains("time 296", game.Execute("frames 60"));
            // A start value of 1.2 makes the timer run out within ten frames. The line then shows
            // TimeUp, time 000, the TimeUpPanel and only the Death sound.
            Play.Get<TimePanel>("HUD/Time").timeStart = 1.2f;
            Assert.Contains("state TimeUp | score 000000 coins 00 time 000 | lives - | panel TimeUpPanel | sounds Death", game.Execute("frames 10"));
            Assert.True(Play.Get<Animator>("Player").GetBool("Die"));
            game.Execute("frames 200");
            // Two hundred frames after time runs out, one life is gone, 3 to 2, and not more.
            Assert.Equal(2, GameManager.Instance.PlayerLives);
        }

        [Fact]
        public void PauseTogglesStatePanelSoundsTimeAndMovement()
        {
            var game = Play.Level();
            // P pauses at once: the Pause state, its panel and sound, a time scale of 0 and the
            // horizontal controller switched off.
            var line = game.Execute("frames 1 P");
            Assert.Contains("state Pause", line);
            Assert.Contains("panel PausePanel | sounds PauseMenu |", line);
            Assert.Equal(0, Time.timeScale);
            Assert.False(Play.Get<MarioHorizontalController>("Player").enabled);
            // A frame without P comes in between, so the next P counts as a fresh press.
            game.Execute("frames 1");
            line = game.Execute("frames 1 P");
            Assert.Contains("state PlayGame", line);
            // After unpausing, the PauseMenu sound is still listed next to the music.
            Assert.Contains("panel none | sounds BackgroundWorldMusic,PauseMenu |", line);
            Assert.Equal(1, Time.timeScale);
            Assert.True(Play.Get<MarioHorizontalController>("Player").enabled);
        }

        [Fact]
        public void CoinAddsScoreAndCoinAndHides()
        {
            var game = Play.Level();
            // One coin touched through the hitbox is worth 200 points and one coin, then hides.
            var line = game.Execute("touch " + Hitbox + " Coin1");
            Assert.Contains("score 000200 coins 01", line);
            Assert.Contains("CoinClip", line);
            Assert.False(Play.Find("Coin1").activeSelf);
        }

        [Fact]
        public void QuestionBlockGivesOneCoinThatRisesCountsAndHides()
        {
            var game = Play.Level();
            // A head hit on the question block gives 100 points and sends a coin from CoinPool to
            // the block's x of -5.
            Assert.Contains("score 000100", game.Execute("touch Player/Head CoinBlock"));
            var block = Play.Find("CoinBlock");
            var coin = Play.Find("CoinPool/CoinItem");
            Assert.True(coin.activeSelf);
            Assert.Equal(-5f, coin.transform.position.x);
            Assert.True(Play.Get<Animator>("CoinBlock").GetBool("Hitted"));
            var top = 0f;
            for (var i = 0; i < 40; i++)
            {
                game.Frames(1);
                top = System.Math.Max(top, block.transform.position.y);
            }
            // Within 40 frames the block rises to between 3.5 and 3.6 and settles back at exactly
            // 3, and by then the coin has hidden and CoinClip plays.
            Assert.InRange(top, 3.5f, 3.6f);
            Assert.Equal(3f, block.transform.position.y);
            Assert.False(coin.activeSelf);
            Assert.True(Playing("CoinClip"));

            // Parting first makes the next touch a new contact. That second hit adds no score,
            // shows the first coin counted and leaves CoinPool at one child.
            game.Execute("part Player/Head CoinBlock");
            var line = game.Execute("touch Player/Head CoinBlock");
            Assert.Contains("score 000100 coins 01", line);
            Assert.Equal(1, Play.Find("CoinPool").transform.childCount);
        }

        [Fact]
        public void MushroomRisesWalksTurnsAndMakesThePlayerBig()
        {
            var game = Play.Level();
            // The status line after the head hit lists the Item sound.
            Assert.Contains("Item", game.Execute("touch Player/Head MushroomBlock"));
            game.Execute("frames 60");
            var mushroom = Play.Find("MushroomPool/Mushroom");
            // After 60 frames the mushroom stands at y 4.2 with a CircleCollider2D and walks right
            // at 3.
            Assert.Equal(4.2f, mushroom.transform.position.y, 3);
            Assert.NotNull(mushroom.GetComponent<CircleCollider2D>());
            Assert.Equal(3f, mushroom.GetComponent<Rigidbody2D>().velocity.x);
            // At x 7.3 the mushroom meets something that turns it, so two frames later it walks
            // left at -3.
            game.Execute("move MushroomPool/Mushroom 7.3 0");
            game.Execute("frames 2");
            Assert.Equal(-3f, mushroom.GetComponent<Rigidbody2D>().velocity.x);

            var line = game.Execute("touch Player MushroomPool/Mushroom");
            Assert.EndsWith(" big", line);
            Assert.Contains("PowerUp", line);
            Assert.False(mushroom.activeSelf);
            Assert.True(Play.Get<Animator>("Player").GetBool("isBig"));
            // Growing swaps the player's colliders, the first box off and the second on, and
            // raises Head to 1.44 and Arm to 1.5.
            Assert.Equal(new[] {false, true}, Play.Find("Player").GetComponents<BoxCollider2D>().Select(b => b.enabled));
            Assert.Equal(1.44f, Play.Get<CircleCollider2D>("Player/Head").offset.y);
            Assert.Equal(1.5f, Play.Get<CircleCollider2D>("Player/Arm").offset.y);

            // A second block sharing the pool hands the same mushroom out again, with no collider while it rises.
            Play.Get<Monobehaviours.scenary.ItemsPool>("MushroomPool").SendItemToSpawnPlacePosition(Play.Find("MushroomBlock").transform);
            game.Execute("frames 2");
            Assert.Empty(mushroom.GetComponents<CircleCollider2D>());
            game.Execute("frames 60");
            // Single shows that rising again adds exactly one collider, not a second one next to
            // the first.
            Assert.Single(mushroom.GetComponents<CircleCollider2D>());
        }

        [Fact]
        public void StoneBlockBouncesForLittleAndBreaksForBig()
        {
            var game = Play.Level();
            var block = Play.Find("StoneBlock");
            game.Execute("touch Player/Head StoneBlock");
            game.Execute("frames 8");
            // A little player only bounces the stone block: above 3 after 8 frames, back at 3
            // after 30 more.
            Assert.True(block.transform.position.y > 3f);
            game.Execute("frames 30");
            Assert.Equal(3f, block.transform.position.y);

            Grow(game);
            // Parting after Grow makes the following head hit a new contact, now from a big
            // player.
            game.Execute("part Player/Head StoneBlock");
            Assert.Contains("BreakBlock", game.Execute("touch Player/Head StoneBlock"));
            Assert.True(Play.Get<ParticleSystem>("StoneBlock/Particles").isPlaying);
            Assert.False(block.GetComponent<SpriteRenderer>().enabled);
            // Breaking hides the sprite and switches off both the block's collider and its Bottom
            // collider while the particles play.
            Assert.False(block.GetComponent<BoxCollider2D>().enabled || Play.Get<BoxCollider2D>("StoneBlock/Bottom").enabled);
            game.Execute("frames 50");
            Assert.True(block.activeSelf);
            game.Execute("frames 6");
            // The broken block stays active for 50 more frames and is gone by the 56th.
            Assert.False(block.activeSelf);
        }

        [Fact]
        public void SpawnerSendsTheHordeThatTurnsAtWallsAndEnemies()
        {
            var game = Play.Level();
            var first = Spawn(game);
            // The first enemy appears at (12, 0) moving left at 1.5.
            Assert.Equal(new Vector3(12, 0, 0), first.transform.position);
            Assert.Equal(-1.5f, first.GetComponent<Rigidbody2D>().velocity.x);
            game.Execute("frames 60");
            var pool = Play.Find("EnemyPool").transform;
            Assert.Equal(2, pool.childCount);
            var second = pool.GetChild(1).gameObject;
            Assert.True(second.activeSelf);
            game.Execute("frames 61");
            // Sixty frames later a second enemy is out, and 61 more switch the spawner off,
            // leaving EnemyPool with two children.
            Assert.False(Play.Find("Spawner").activeSelf);

            // At x 8.9 the first enemy meets something that turns it right at 1.5 with scale x 1.
            game.Execute("move EnemyPool/Goomba 8.9 0");
            game.Execute("frames 2");
            Assert.Equal((1.5f, 1f), (first.GetComponent<Rigidbody2D>().velocity.x, first.transform.localScale.x));
            // Placing the first enemy at 11.2 puts it against the second, which then turns right
            // as well.
            first.transform.position = new Vector3(11.2f, 0, 0);
            game.Execute("frames 2");
            Assert.Equal(1.5f, second.GetComponent<Rigidbody2D>().velocity.x);
        }

        [Fact]
        public void StompFromAboveCrushesBouncesAndShowsPoints()
        {
            var game = Play.Level();
            var enemy = Spawn(game);
            game.Execute("move EnemyPool/Goomba 8.9 0");
            game.Execute("frames 2");
            game.Execute("move EnemyPool/Goomba 12 0");
            game.Execute("move Player 11 0.85");
            // A foot touch from y 0.85 gives no points, while the same touch from y 1 is a stomp
            // worth 200.
            Assert.Contains("score 000000", game.Execute("touch Player/Foot EnemyPool/Goomba/Head"));
            game.Execute("part Player/Foot EnemyPool/Goomba/Head");
            game.Execute("move Player 12 1");
            Assert.Contains("score 000200", game.Execute("touch Player/Foot EnemyPool/Goomba/Head"));
            // A stomp bounces the player up at 10, starts the enemy's death animation and switches
            // off all of its children.
            Assert.Equal(10f, Play.Get<Rigidbody2D>("Player").velocity.y);
            Assert.True(enemy.GetComponent<Animator>().GetBool("IsDead"));
            Assert.All(enemy.transform.Cast<Transform>(), t => Assert.False(t.gameObject.activeSelf));
            var points = Play.Find("PointPool/Points");
            // The points sprite appears at (12, 1.35).
            Assert.Equal(new Vector2(12, 1.35f), (Vector2) points.transform.position);
            game.Execute("frames 36");
            Assert.False(enemy.activeSelf);
            game.Execute("frames 260");
            Assert.True(points.activeSelf && points.GetComponent<Rigidbody2D>().velocity.y > 0);
            // The points rise and fade for about 300 frames, with alpha between 0.05 and 0.3 late
            // on, then hide.
            Assert.InRange(points.GetComponent<SpriteRenderer>().color.a, 0.05f, 0.3f);
            game.Execute("frames 40");
            Assert.False(points.activeSelf);
            // The spawner's second enemy is the crushed one, back from the pool facing left.
            Assert.Equal((true, -1.5f, -1f), (enemy.activeSelf, enemy.GetComponent<Rigidbody2D>().velocity.x, enemy.transform.localScale.x));
        }

        [Fact]
        public void BouncingBlockPopsAndCrushesTheEnemyOnIt()
        {
            var game = Play.Level();
            var enemy = Spawn(game);
            game.Execute("touch Player/Head CoinBlock");
            // 100 from the head hit plus 200 from the block's Up collider meeting the enemy's
            // BlockHit make 300, and the enemy pops up at 5.
            Assert.Contains("score 000300", game.Execute("touch CoinBlock/Up EnemyPool/Goomba/BlockHit"));
            Assert.Equal(5f, enemy.GetComponent<Rigidbody2D>().velocity.y);
            Assert.True(enemy.GetComponent<Animator>().GetBool("IsDead"));
        }

        [Fact]
        public void EnemyShrinksBigThenKillsLittleAfterTheDelay()
        {
            var game = Play.Level();
            Grow(game);
            Spawn(game);
            // An enemy touching a big player only shrinks it; the line ends in " small".
            Assert.EndsWith(" small", game.Execute("touch " + Hitbox + " EnemyPool/Goomba"));
            var animator = Play.Get<Animator>("Player");
            game.Execute("frames 80");
            Assert.False(animator.GetBool("Die"));
            // The little player dies between frames 80 and 92 after the touch. That stops the
            // Death sound, the timer and the vertical controller.
            Assert.Contains("sounds Death", game.Execute("frames 12"));
            Assert.True(animator.GetBool("Die"));
            Assert.False(Play.Get<TimePanel>("HUD/Time").enabled);
            Assert.False(Play.Get<MarioVerticalController>("Player").enabled);
            game.Execute("frames 175");
            Assert.Equal(3, GameManager.Instance.PlayerLives);
            game.Execute("frames 10");
            // The life is taken between 175 and 185 frames after the death, 3 to 2.
            Assert.Equal(2, GameManager.Instance.PlayerLives);
        }

        [Fact]
        public void LivesScreenReloadsKeepingScoreAndLastLifeEndsTheGame()
        {
            var game = Play.Level();
            game.Execute("touch " + Hitbox + " Coin1");
            var player = Play.Find("Player");
            // The cliff kills at once and shows the lives screen with 2 lives, keeping the score
            // and coin from before.
            Assert.Contains("state LiveScreen | score 000200 coins 01 time 299 | lives 2 | panel LivesPanel", game.Execute("touch " + Hitbox + " Cliff"));
            game.Execute("frames 181");
            // After 181 frames the level has reloaded with a new Player object.
            Assert.NotSame(player, Play.Find("Player"));
            Assert.Contains("lives 1 | panel LivesPanel", game.Execute("touch " + Hitbox + " Cliff"));
            Assert.Contains("score 000200 coins 01", game.Status());
            game.Execute("frames 181");
            var line = game.Execute("touch " + Hitbox + " Cliff");
            Assert.Contains("state GameOver", line);
            // The third death ends the game, with the Death and GameOver sounds both playing.
            Assert.Contains("panel GameOverPanel | sounds Death,GameOver", line);
            game.Execute("frames 299");
            Assert.Equal("Level1", Host.SceneName);
            game.Execute("frames 2");
            // The game-over screen holds Level1 for 299 frames, and two more load the credits.
            Assert.Equal("CreditsMenu", Host.SceneName);
        }

        [Fact]
        public void CheckpointIsWhereThePlayerStartsAfterDeath()
        {
            var game = Play.Level();
            game.Execute("move Player 50 0");
            game.Execute("touch " + Hitbox + " Checkpoint");
            game.Execute("touch " + Hitbox + " Cliff");
            game.Execute("frames 182");
            // After the checkpoint and a death, the player comes back at (50, 0) instead of the
            // fixed start.
            Assert.Equal(new Vector3(50, 0, 0), Play.Find("Player").transform.position);
        }

        [Fact]
        public void HoleSwitchesOffEnemiesAndItems()
        {
            var game = Play.Level();
            var enemy = Spawn(game);
            // The hole switches off both an enemy and a risen mushroom.
            game.Execute("touch EnemyPool/Goomba Hole");
            Assert.False(enemy.activeSelf);
            game.Execute("touch Player/Head MushroomBlock");
            game.Execute("frames 60");
            game.Execute("touch MushroomPool/Mushroom Hole");
            Assert.False(Play.Find("MushroomPool/Mushroom").activeSelf);
        }

        [Fact]
        public void PipePlaysItsTimelineThenSwitchesCameraAndMusic()
        {
            var game = Play.Level();
            var sprite = Play.Get<SpriteRenderer>("Player/Sprite");
            var time = Play.Get<TimePanel>("HUD/Time");
            // The pipe needs the hitbox on it and DownArrow held. It stops the timer, moves the
            // sprite to the BackGround sorting layer and plays the PipeLittle timeline.
            game.Execute("touch " + Hitbox + " Pipe");
            game.Execute("frames 1 DownArrow");
            Assert.False(time.enabled);
            Assert.Equal("BackGround", sprite.sortingLayerName);
            Assert.Equal(PlayState.Playing, Play.Get<PlayableDirector>("PipeLittle").state);
            game.Execute("frames 61");
            // After 61 frames the timeline has put the camera on SubWorldCamera, the sprite back
            // on Default and the music on the Underground clip, with the timer on again.
            Assert.Equal("SubWorldCamera", Play.Get<Animator>("CameraSwitcher").playedState);
            Assert.Equal("Default", sprite.sortingLayerName);
            Assert.Equal("Underground", AudioManager.instance.FindSound("BackgroundWorldMusic")._source.clip.name);
            Assert.True(time.enabled);

            game.Execute("touch " + Hitbox + " Pipe2");
            game.Execute("frames 62 RightArrow");
            // The second pipe is entered with RightArrow and brings back SurfaceCamera.
            Assert.Equal("SurfaceCamera", Play.Get<Animator>("CameraSwitcher").playedState);
        }

        [Fact]
        public void FlagSlidesThePlayerDownThenTheCastleTimelineEndsInCredits()
        {
            var game = Play.Level();
            game.Execute("move Player 191 6");
            // Grabbing the pole stops every sound. It snaps the player to (192.325, 6.44) and
            // turns off horizontal control, simulation, the hitbox and the timer.
            Assert.Contains("sounds none", game.Execute("touch Player/Arm FlagPole"));
            var player = Play.Find("Player");
            Assert.True(player.GetComponent<Animator>().GetBool("Climb"));
            Assert.Equal(new Vector2(192.325f, 6.44f), (Vector2) player.transform.position);
            Assert.False(player.GetComponent<MarioHorizontalController>().enabled);
            Assert.False(player.GetComponent<Rigidbody2D>().simulated);
            Assert.False(Play.Find(Hitbox).activeSelf);
            Assert.False(Play.Get<TimePanel>("HUD/Time").enabled);
            game.Execute("frames 120");
            Assert.True(Playing("FlagPole"));
            Assert.Equal(1f, player.transform.position.y);
            // Within 120 frames the player and the flag both reach y 1 with the FlagPole sound
            // playing, and the CastleLittle timeline starts.
            Assert.Equal(1f, Play.Find("Flag").transform.position.y, 3);
            Assert.Equal(PlayState.Playing, Play.Get<PlayableDirector>("CastleLittle").state);
            game.Execute("frames 121");
            // The castle timeline ends in the credits within 121 frames.
            Assert.Equal("CreditsMenu", Host.SceneName);
        }

        [Fact]
        public void CreditsRollFasterOnAKeyBlinkAndReturnToTheMenu()
        {
            var game = new Game();
            // Scene 2 is the credits, loaded straight after a new Game.
            Host.LoadScene(2);
            var text = Play.Get<Text>("MainMenu/Text");
            game.Execute("frames 29");
            Assert.False(text.enabled);
            game.Execute("frames 2");
            // The text blinks in 30-frame halves: off by frame 29, on by 31, off again by 61.
            Assert.True(text.enabled);
            game.Execute("frames 30");
            Assert.False(text.enabled);
            game.Execute("frames 1 Space");
            // Holding a key plays the credits at speed 3, and a frame without keys brings speed
            // back to 1.
            Assert.Equal(3f, Play.Get<Animator>("Credits").speed);
            game.Execute("frames 1");
            Assert.Equal(1f, Play.Get<Animator>("Credits").speed);
            Assert.StartsWith("MainMenu |", game.Execute("click MainMenu"));
        }

        [Fact]
        public void SandboxPlayersRunAndJump()
        {
            var game = new Game();
            game.Execute("click Sandbox");
            game.Execute("frames 30 RightArrow");
            // The sandbox holds three kinds of player: the Physics body speeds up past 4, Mario
            // walks at 5 and the Kinematic one passes x 6.
            Assert.True(Play.Get<Rigidbody2D>("Physics").velocity.x > 4f);
            Assert.Equal(5f, Play.Get<Rigidbody2D>("Mario").velocity.x);
            Assert.True(Play.Find("Kinematic").transform.position.x > 6f);
            game.Execute("frames 2 Space");
            Assert.Equal(15f, Play.Get<Rigidbody2D>("Physics").velocity.y);
            // Jump speeds differ: 15 for Physics and 6.2 for Mario, while the Kinematic one has
            // moved up.
            Assert.Equal(6.2f, Play.Get<Rigidbody2D>("Mario").velocity.y, 3);
            Assert.True(Play.Find("Kinematic").transform.position.y > 0f);
            game.Execute("frames 120");
            // After 120 frames the Kinematic player has come back down to between -0.5 and 0.15.
            Assert.InRange(Play.Find("Kinematic").transform.position.y, -0.5f, 0.15f);
        }
    }
}
