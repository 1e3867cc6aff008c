/*
 * Builds each loadable scene in code. Register ties scene indices to builder methods, and each
 * builder creates game objects, gives them colliders, tags and layers, and fills the fields of the
 * project's components. Level1 composes small helpers for the HUD, blocks, pools, enemies, pipes
 * and the player. Several helpers return objects that later steps wire into fields, so the flag
 * and castle timelines are made before Player receives them. Template objects are made inactive at
 * the root and handed to pools, and Button keeps a click action that the Game class invokes.
 */
using System;
using System.Linq;
using alternative_scripts;
using Audio;
using Cinemachine;
using Monobehaviours.Audio;
using Monobehaviours.camera;
using Monobehaviours.Enemy;
using Monobehaviours.Player;
using Monobehaviours.scenary;
using Monobehaviours.ui;
using Scriptableobjects;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// A clickable button of a scene; the host's stand-in for a UI button and its OnClick list.
    /// </summary>
    public class Button : MonoBehaviour
    {
        /// <summary>
        /// Holds one action that Game's click command calls; assigning it again replaces the
        /// previous action.
        /// </summary>
        public Action onClick;
    }

    /// <summary>
    /// Stands in for the credits roll's animation event, which starts the blinking text.
    /// </summary>
    public class RollEvent : MonoBehaviour
    {
        /// <summary>
        /// Must be assigned before Start runs, since Start calls into it unconditionally;
        /// CreditsMenu sets it right after adding the component.
        /// </summary>
        public Credits credits;

        private void Start()
        {
            credits.InitBlincking();
        }
    }

    /// <summary>
    /// Builds each scene from the project's components, wired as the editor would; art is blank placeholders.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Masks are built as 1 &lt;&lt; layer: 1 &lt;&lt; 8 = 256 for ground and 1 &lt;&lt; 9 =
        /// 512 for enemies.
        /// </summary>
        public const int GroundLayer = 8;
        public const int EnemyLayer = 9;

        /// <summary>
        /// Index 3 has no scene; the main menu's buttons load 1 and 4, and the credits scene sits
        /// at 2.
        /// </summary>
        public static void Register()
        {
            Host.RegisterScene(0, "MainMenu", MainMenu);
            Host.RegisterScene(1, "Level1", Level1);
            Host.RegisterScene(2, "CreditsMenu", CreditsMenu);
            Host.RegisterScene(4, "Sandbox", Sandbox);
        }

        /// <summary>
        /// The parent is set with worldPositionStays false before the position, so x and y are
        /// relative to the parent; with no parent they are world coordinates.
        /// </summary>
        private static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged", int layer = 0)
        {
            var gameObject = new GameObject(name) {tag = tag, layer = layer};
            if (parent != null) gameObject.transform.SetParent(parent.transform, false);
            gameObject.transform.localPosition = new Vector3(x, y, 0);
            return gameObject;
        }

        /// <summary>
        /// Returns the collider so callers can adjust its offset, enabled flag or the object it
        /// sits on.
        /// </summary>
        private static BoxCollider2D Box(GameObject gameObject, float width, float height, bool trigger = false)
        {
            var box = gameObject.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = trigger;
            return box;
        }

        private static CircleCollider2D Circle(GameObject gameObject, float radius, float x = 0, float y = 0)
        {
            var circle = gameObject.AddComponent<CircleCollider2D>();
            circle.radius = radius;
            circle.offset = new Vector2(x, y);
            return circle;
        }

        /// <summary>
        /// AddComponent&lt;Button&gt; here refers to the Button class above; this method only
        /// shares its name.
        /// </summary>
        private static void Button(GameObject gameObject, Action onClick) => gameObject.AddComponent<Button>().onClick = onClick;

        /// <summary>
        /// Templates are made inactive at the root; Game.Find prefers an active copy of the same
        /// name over them.
        /// </summary>
        private static GameObject Prefab(string name, string tag = "Untagged", int layer = 0)
        {
            var prefab = Make(name, 0, 0, null, tag, layer);
            prefab.SetActive(false);
            return prefab;
        }

        /// <summary>
        /// Fills the pool's ScriptableObject descriptor with the template and count for ItemsPool
        /// and EnemyPool; any other T gets only the object. For example, the point pool gets an
        /// Item asset holding the Points template and quantity 2.
        /// </summary>
        private static T Pool<T>(string name, float x, float y, GameObject prefab, int quantity, string tag = "Untagged")
            where T : Component
        {
            var pool = Make(name, x, y, null, tag).AddComponent<T>();
            if (pool is ItemsPool items)
            {
                items.poolItem = ScriptableObject.CreateInstance<Item>();
                items.poolItem.itemPrefab = prefab;
                items.poolItem.quantity = quantity;
            }
            else if (pool is EnemyPool enemies)
            {
                enemies.poolEnemy = ScriptableObject.CreateInstance<Enemies>();
                enemies.poolEnemy.enemyPrefab = prefab;
                enemies.poolEnemy.quantity = quantity;
            }
            return pool;
        }

        /// <summary>
        /// Durations are in seconds: 1.5 for the pipe timelines and 2 for the castle ones.
        /// playOnAwake is off, so a director runs only when something plays it.
        /// </summary>
        private static PlayableDirector Timeline(string name, double duration)
        {
            var director = Make(name, 0, 0).AddComponent<PlayableDirector>();
            director.playOnAwake = false;
            director.playableAsset = ScriptableObject.CreateInstance<TimelineAsset>();
            ((TimelineAsset) director.playableAsset).fixedDuration = duration;
            return director;
        }

        private static void MainMenu()
        {
            // Start loads index 1 (Level1), Sandbox loads 4 and Quit calls QuitGame; in this scene
            // Status lists these three button objects by name.
            var menu = Make("Menu", 0, 0).AddComponent<StartMenuButtons>();
            Button(Make("Start", 0, 1), () => menu.ChangeToGameScene(1));
            Button(Make("Sandbox", 0, 0), () => menu.ChangeToGameScene(4));
            Button(Make("Quit", 0, -1), menu.QuitGame);
        }

        private static void CreditsMenu()
        {
            var credits = Make("Credits", 0, 0);
            credits.AddComponent<Animator>();
            var roll = credits.AddComponent<Credits>();
            credits.AddComponent<RollEvent>().credits = roll;
            // The return button carries the MainMenuButton tag, and its Text child starts
            // disabled, which Status reports as return text off.
            var button = Make("MainMenu", 0, -3, null, "MainMenuButton");
            Button(button, roll.ReturnToMainMenu);
            var text = Make("Text", 0, 0, button).AddComponent<Text>();
            text.text = "Main menu";
            text.enabled = false;
        }

        private static void Sandbox()
        {
            // Three player controllers stand side by side at x -5, 0 and 5 over one ground strip
            // 40 wide at y -1, spanning x -20 to 20.
            Box(Make("Ground", 0, -1, null, "Untagged", GroundLayer), 40, 1);

            var physics = Make("Physics", -5, 0);
            var controller = physics.AddComponent<PlayerMovementController>();
            controller.rb = physics.AddComponent<Rigidbody2D>();
            controller.animator = physics.AddComponent<Animator>();
            controller.characterHolder = Make("Holder", 0, 0, physics);
            // Each controller's ground mask holds only layer 8, the layer the Ground object is on.
            controller.groundLayer = 1 << GroundLayer;
            controller.colliderOffset = new Vector3(0.3f, 0, 0);

            var mario = Make("Mario", 0, 0);
            mario.AddComponent<Rigidbody2D>();
            mario.AddComponent<Animator>();
            var movement = mario.AddComponent<MarioMovement>();
            movement.groundCheck = Make("GroundCheck", 0, -0.5f, mario).transform;
            movement.groundCheckRadius = 0.1f;
            movement.groundLayer = 1 << GroundLayer;
            movement.jumpTime = 0.2f;

            // Kinematic gets its velocity, jump and gravity as plain numbers and no Rigidbody2D.
            var kinematic = Make("Kinematic", 5, 0);
            var player = kinematic.AddComponent<alternative_scripts.Player>();
            player.velocity = new Vector2(3, 0);
            player.jumpVelocity = 8;
            player.gravity = 20;
            player.groundCheck = Make("GroundCheck", 0, -0.5f, kinematic).transform;
            player.groundCheckRadius = 0.1f;
            player.groundLayer = 1 << GroundLayer;
        }

        private static void Level1()
        {
            // The GameManager object comes first; the castle timelines' handlers below reach it
            // through GameManager.Instance.
            var manager = Make("GameManager", 0, 0);
            manager.AddComponent<GameManager>();
            manager.AddComponent<PauseInput>();

            // One clip object is shared by the background music sound and Pipe2, while Pipe gets a
            // separate Underground clip.
            var backgroundClip = new AudioClip("Overworld");
            var audio = Make("AudioManager", 0, 0).AddComponent<AudioManager>();
            // Every sound starts at volume and pitch 1; entry 0, BackgroundWorldMusic, then takes
            // the shared clip and loops.
            audio.sounds = new[]
                {
                    "BackgroundWorldMusic", "Death", "GameOver", "PowerUp", "JumpSmall", "JumpSuper", "CoinClip", "BreakBlock",
                    "FlagPole", "Item", "PauseMenu"
                }
                .Select(n => new Sound {name = n, clip = new AudioClip(n), volumen = 1f, pitch = 1f}).ToArray();
            audio.sounds[0].clip = backgroundClip;
            audio.sounds[0].loop = true;

            Make("Main Camera", 0, 0).AddComponent<AspectRatioNes>();
            Make("VirtualCamera1", 0, 0).AddComponent<CinemachineVirtualCamera>();
            Make("VirtualCamera2", 0, 0).AddComponent<CinemachineVirtualCamera>();
            var switcher = Make("CameraSwitcher", 0, 0);
            switcher.AddComponent<Animator>();
            switcher.AddComponent<ChangeVirtualCamera>();

            Hud();

            // Ground is centred at x 95 and 220 wide, so it spans x -15 to 205 and reaches past
            // the flag pole at 192.325.
            Box(Make("Ground", 95, -1, null, "Untagged", GroundLayer), 220, 1);
            Box(Make("Wall", 8, 0, null, "Untagged", GroundLayer), 1, 1);
            // Coins at x 2 and 3 are named Coin1 and Coin2, from x - 1.
            foreach (var x in new[] {2, 3}) Coin(x);
            // Both question blocks sit at y 3, each with a one-item pool of its own template.
            QuestionBlock("CoinBlock", -5, CoinItem());
            QuestionBlock("MushroomBlock", -3, Mushroom());
            StoneBlock();
            var point = Prefab("Points");
            point.AddComponent<Rigidbody2D>();
            point.AddComponent<SpriteRenderer>();
            point.AddComponent<PointImageBehaviour>();
            Pool<ItemsPool>("PointPool", 0, 0, point, 2, "PointPool");
            // A pool at x 12 holds one Goomba template; the spawner's 1 × 2 trigger there gets
            // that pool's object, numberSpawns 2 and timeToSpawn 1.
            var enemies = Pool<EnemyPool>("EnemyPool", 12, 0, Goomba(), 1);
            var spawner = Make("Spawner", 12, 0);
            Box(spawner, 1, 2, true);
            var spawn = spawner.AddComponent<SpawnEnemy>();
            spawn._poolObject = enemies.gameObject;
            spawn.numberSpawns = 2;
            spawn.timeToSpawn = 1f;
            // The hole, cliff and checkpoint are all triggers, told apart by the
            // HoleDestroyObjects component or by the Cliff and Respawn tags.
            Box(Make("Hole", 30, -2), 2, 1, true).gameObject.AddComponent<HoleDestroyObjects>();
            Box(Make("Cliff", 40, -3, null, "Cliff"), 4, 1, true);
            Box(Make("Checkpoint", 50, 0, null, "Respawn"), 1, 2, true);

            // Both pipes share the same two timelines; the pipes differ only in position, key and
            // clip.
            var pipeLittle = Timeline("PipeLittle", 1.5);
            var pipeBig = Timeline("PipeBig", 1.5);
            Pipe("Pipe", 60, KeyCode.DownArrow, new AudioClip("Underground"), pipeLittle, pipeBig);
            Pipe("Pipe2", 100, KeyCode.RightArrow, backgroundClip, pipeLittle, pipeBig);

            // The pole's collider is 10 tall and centred at y 5, spanning 0 to 10; the flag starts
            // near its top at y 9, just left of it, with LerpInFlagBar disabled.
            Box(Make("FlagPole", 192.325f, 5, null, "Flag"), 0.2f, 10);
            var flag = Make("Flag", 191.8f, 9);
            flag.AddComponent<SpriteRenderer>();
            flag.AddComponent<LerpInFlagBar>().enabled = false;
            var castleLittle = Timeline("CastleLittle", 2);
            var castleBig = Timeline("CastleBig", 2);
            // The castle timelines' signal at their end.
            castleLittle.stopped += d => GameManager.Instance.FinishLevelGoCredits();
            // Either track stopping calls FinishLevelGoCredits, so the level ends the same way
            // after the little or the big track.
            castleBig.stopped += d => GameManager.Instance.FinishLevelGoCredits();

            // The player is built last because its flag behaviour needs the flag and both castle
            // timelines.
            Player(flag, castleLittle, castleBig);
        }

        private static void Hud()
        {
            var hud = Make("HUD", 0, 0);
            // Sprite i is named i, so a digit sprite's name is its value; all three panels share
            // this array.
            var digits = Enumerable.Range(0, 10).Select(i => new Sprite(i.ToString())).ToArray();
            Digits<ScorePanel>(hud, "Score", 6, digits);
            Digits<CoinPanel>(hud, "Coins", 2, digits);
            Digits<TimePanel>(hud, "Time", 3, digits).timeStart = 300;

            // The four panels are children of HUD/Menu; they are built and given components first,
            // then switched off together at the end.
            var menu = Make("Menu", 0, 0, hud).AddComponent<MenuIngameManager>();
            menu._pauseMenu = Make("PausePanel", 0, 0, menu.gameObject);
            menu._pauseMenu.AddComponent<PauseGame>();
            menu._gameOverPanel = Make("GameOverPanel", 0, 0, menu.gameObject);
            menu._timeUpPanel = Make("TimeUpPanel", 0, 0, menu.gameObject);
            menu._livesPanel = Make("LivesPanel", 0, 0, menu.gameObject);
            menu._livesPanel.AddComponent<Text>();
            menu._livesPanel.AddComponent<LivesCounter>();
            foreach (var panel in new[] {menu._pauseMenu, menu._gameOverPanel, menu._timeUpPanel, menu._livesPanel}) panel.SetActive(false);
        }

        /// <summary>The panels run from units to the highest digit.</summary>
        private static T Digits<T>(GameObject hud, string name, int count, Sprite[] digits) where T : DigitPanel
        {
            // Child i is named i and placed at x = -i, so units sit at x 0 and higher digits
            // further left; a Score with 6 digits has children 0 to 5 at x 0 to -5.
            var panel = Make(name, 0, 0, hud).AddComponent<T>();
            panel.digitsSprites = digits;
            panel.digitPanels = Enumerable.Range(0, count).Select(i => Make(i.ToString(), -i, 0, panel.gameObject).AddComponent<Image>()).ToArray();
            return panel;
        }

        private static void Coin(int x)
        {
            var coin = Make("Coin" + (x - 1), x, 0, null, "Coin");
            Circle(coin, 0.3f).isTrigger = true;
            coin.AddComponent<CoinStatic>();
        }

        private static GameObject CoinItem()
        {
            var coin = Prefab("CoinItem");
            coin.AddComponent<SpriteRenderer>();
            coin.AddComponent<CoinMovable>();
            return coin;
        }

        private static GameObject Mushroom()
        {
            var mushroom = Prefab("Mushroom", "Mushroom");
            mushroom.AddComponent<Rigidbody2D>();
            mushroom.AddComponent<SpriteRenderer>();
            mushroom.AddComponent<MushroomBehaviour>().groundLayer = 1 << GroundLayer;
            return mushroom;
        }

        private static GameObject Goomba()
        {
            // Goombas are tagged Enemy on layer 9 and get both masks; the Head box 0.35 above
            // centre carries HeadCrush, and the trigger 0.35 below carries EnemyHitByBlock.
            var goomba = Prefab("Goomba", "Enemy", EnemyLayer);
            goomba.AddComponent<Rigidbody2D>();
            Circle(goomba, 0.4f);
            goomba.AddComponent<Animator>();
            var ai = goomba.AddComponent<EnemyAI>();
            ai.groundLayer = 1 << GroundLayer;
            ai.enemyLayer = 1 << EnemyLayer;
            Box(Make("Head", 0, 0.35f, goomba), 0.6f, 0.1f).gameObject.AddComponent<HeadCrush>();
            Box(Make("BlockHit", 0, -0.35f, goomba), 0.6f, 0.1f, true).gameObject.AddComponent<EnemyHitByBlock>();
            return goomba;
        }

        private static GameObject UpCollider(GameObject block)
        {
            // A thin trigger strip 0.5 above the block's centre, tagged Block and left inactive
            // when built.
            var up = Make("Up", 0, 0.5f, block, "Block");
            Box(up, 1, 0.2f, true);
            up.SetActive(false);
            return up;
        }

        private static void QuestionBlock(string name, float x, GameObject item)
        {
            // Question blocks are on the ground layer, so the ground masks set elsewhere include
            // them.
            var block = Make(name, x, 3, null, "Block", GroundLayer);
            Box(block, 1, 1);
            block.AddComponent<Animator>();
            var question = block.AddComponent<InterrogationBlocks>();
            question.bounceHeight = 0.5f;
            question.bounceSpeed = 4f;
            question.upColliderObject = UpCollider(block);
            // The pool takes the block's name with Block replaced by Pool, so CoinBlock gets
            // CoinPool and MushroomBlock gets MushroomPool, and it holds one item at the block's
            // position.
            question._poolObject = Pool<ItemsPool>(name.Replace("Block", "Pool"), x, 3, item, 1).gameObject;
        }

        private static void StoneBlock()
        {
            var block = Make("StoneBlock", -1, 3, null, "Block", GroundLayer);
            block.AddComponent<SpriteRenderer>();
            Box(block, 1, 1);
            var stone = block.AddComponent<StoneBlocks>();
            stone.bounceHeight = 0.5f;
            stone.bounceSpeed = 4f;
            // The stone block adds a solid Bottom strip 0.45 below centre, tagged Block.
            Box(Make("Bottom", 0, -0.45f, block, "Block"), 0.9f, 0.1f);
            stone.upColliderObject = UpCollider(block);
            // main returns a struct, but its startLifetime setter writes to the system it came
            // from, so setting it on this copy takes effect; 1.5 converts implicitly to a
            // MinMaxCurve.
            var main = Make("Particles", 0, 0, block).AddComponent<ParticleSystem>().main;
            main.startLifetime = 1.5f;
        }

        private static void Pipe(string name, float x, KeyCode key, AudioClip clip, PlayableDirector little, PlayableDirector big)
        {
            // Each pipe is a 2 × 1 trigger at y 0.5, given its key and background clip.
            var pipe = Make(name, x, 0.5f);
            Box(pipe, 2, 1, true);
            var teleport = pipe.AddComponent<PapelineTeleport>();
            teleport.keycodeForPapeline = key;
            teleport.backgroundClip = clip;
            teleport._playableDirectorLittle = little;
            teleport._playableDirectorBig = big;
        }

        private static void Player(GameObject flag, PlayableDirector castleLittle, PlayableDirector castleBig)
        {
            var player = Make("Player", 0, 0, null, "Player");
            player.AddComponent<Rigidbody2D>();
            // The small 0.8 × 1 box spans y -0.5 to 0.5, and the big 0.8 × 2 box, offset up 0.5,
            // spans -0.5 to 1.5, so both share the bottom edge; the big one starts disabled.
            Box(player, 0.8f, 1);
            var big = Box(player, 0.8f, 2);
            big.offset = new Vector2(0, 0.5f);
            big.enabled = false;
            // One Animator is shared by every player component that takes one, including the flag
            // climb.
            var animator = player.AddComponent<Animator>();
            player.AddComponent<MarioHorizontalController>()._animator = animator;
            var vertical = player.AddComponent<MarioVerticalController>();
            vertical._animator = animator;
            vertical.groundLayer = 1 << GroundLayer;
            vertical.groundCheckRadius = 0.1f;
            player.AddComponent<MariosBody>()._animator = animator;
            var controls = player.AddComponent<ControlChildrenAndColliders>();
            player.AddComponent<PlayerDeath>()._animator = animator;
            var flagBehaviour = player.AddComponent<MarioFlagBehaviour>();
            flagBehaviour.flagGameObject = flag;
            flagBehaviour.climbAnimation = animator;
            flagBehaviour.trackLittleFlag = castleLittle;
            flagBehaviour.trackBigFlag = castleBig;

            // The Head and Arm circles are offset from their own object's origin rather than
            // positioned through Make.
            Circle(Make("Head", 0, 0, player), 0.09f, -0.008f, 0.56f).gameObject.AddComponent<HeadHitBlock>();
            var arm = Make("Arm", 0, 0, player);
            Circle(arm, 0.1f, 0.3f, 0.44f);
            arm.AddComponent<ArmTouchFlag>();
            arm.AddComponent<FlagTouchDetector>();
            // The Hitbox trigger, tagged Player, sits under HitBoxes and carries the coin, damage
            // and respawn components; ControlChildrenAndColliders gets the HitBoxes parent.
            controls.hitBoxesGameObject = Make("HitBoxes", 0, 0, player);
            var hitbox = Make("Hitbox", 0, 0, controls.hitBoxesGameObject, "Player");
            Box(hitbox, 0.8f, 1, true);
            hitbox.AddComponent<PlayerMoney>();
            hitbox.AddComponent<DamageControl>();
            hitbox.AddComponent<Respawn>();
            // Foot and GroundCheck both sit 0.5 below centre, at the bottom edge of the small box.
            Box(Make("Foot", 0, -0.5f, player, "Foot"), 0.6f, 0.1f);
            vertical.groundCheck = Make("GroundCheck", 0, -0.5f, player).transform;
            Make("Sprite", 0, 0, player, "Sprite").AddComponent<SpriteRenderer>();
        }
    }
}
