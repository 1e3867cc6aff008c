/*
 * Holds the session state in static fields, so lives, score, coins, time and respawn point outlive
 * scene reloads, and runs a small state machine over GameState. Changing lives moves the game to
 * LiveScreen or GameOver; UpdateGameState runs the handler for the new state and then raises
 * OnGameStateChanged for UI listeners. LiveScreen reloads the active scene after 3 seconds, and
 * GameOver plays a sound and leaves for the menus after 5.
 */
using System;
using Audio;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Monobehaviours.ui
{
    /// <summary>
    /// Values double as build indices: MainMenu is 0, Level1 1, CreditsMenu 2, Menu 3 and Sandbox
    /// 4.
    /// </summary>
    enum Scene
    {
        MainMenu,
        Level1,
        CreditsMenu,
        Menu,
        Sandbox
    }
    public class GameManager : Singleton<GameManager>
    {
        public static event Action<GameState> OnGameStateChanged;
        /// <summary>
        /// Both events start with an empty handler, so raising them with no subscribers does
        /// nothing instead of failing.
        /// </summary>
        public static event Action<int> UpdateScore = b => { };
        public static event Action<int> UpdateCoins = b => { };

        private static GameState _state;
        private static int _playerLives =3;
        private static int _score = 0;
        private static int _coinAmount =0;
        private static float _time = 0;

        private CinemachineVirtualCamera _cinemachineCamera;

        private PauseInput _pauseInputComponent;


        private static Vector3 _respawnPosition;
        private static Vector3 _initialPosition;
        private static bool _hasCheckPoint;


        protected override void Awake()
        {
            base.Awake();
            _pauseInputComponent = GetComponent<PauseInput>();
            _pauseInputComponent.enabled = false;
            _initialPosition = new Vector3(-5f, 0, 0);
        }

        private void Start()
        {
            if (UpdateCoins != null && UpdateScore != null)
            {
                UpdateCoins(0);
                UpdateScore(0);
            }
        }

        public static float Time
        {
            get => _time;
            set
            {
                _time = value;
                // Negative values clamp to 0, e.g. setting -0.3 stores 0.
                if (_time < 0) _time = 0;
            }
        }

        public static Vector3 RespawnPosition
        {
            // Only SetSpawnPosition sets _hasCheckPoint; assigning through this setter stores the
            // point without making the getter return it.
            get => _hasCheckPoint ? _respawnPosition : _initialPosition;
            set => _respawnPosition = value;
        }

        public int PlayerLives
        {
            get => _playerLives;
            private set
            {
                _playerLives = value;
                // Every assignment changes state: 1 or more lives goes to LiveScreen, 0 or fewer
                // to GameOver, e.g. LoseOneLife at 1 life ends the game.
                SetLivesEffectsInGameState(_playerLives);
            }
        }

        private void SetLivesEffectsInGameState(int lives)
        {
            if (lives >= 1)
                UpdateGameState(GameState.LiveScreen);
            else
                UpdateGameState(GameState.GameOver);
        }

        public static int Score
        {
            get => _score;
            private set
            {
                _score = value;
                // Past 999999 the score restarts at 0 rather than keeping the overflow, e.g.
                // 999990 + 20 gives 0.
                if (_score > 999999) _score = 0;
            }
        }
        
        public static int CoinAmount
        {
            get => _coinAmount;
            private set
            {
                _coinAmount = value;
                SetCoinAmountEffect();
            }
        }
        private static void SetCoinAmountEffect()
        {
            // At 100 coins the count restarts at 0 and a life is added to the field directly, so
            // no state change follows, e.g. 99 + 1 gives 0 coins and one more life.
            if (_coinAmount > 99)
            {
                _coinAmount = 0;
                _playerLives++;
            }
        }

        public static GameState State
        {
            get => _state;
            private set => _state = value;
        }

        private void DetectPosibleNull<T>(T element)
        {
            if (element == null) Debug.LogWarning("element in awake is null: ");
        }

        public void UpdateGameState(GameState newState)
        {
            // State is set before the handler and the event run, so both already read the new
            // value.
            State = newState;

            switch (newState)
            {
                case GameState.PlayGame:
                    HandlePlayGame();
                    break;
                case GameState.LiveScreen:
                    HandleLiveSceen();
                    break;
                case GameState.GameOver:
                    HandleGameOver();
                    break;
                case GameState.Pause:
                case GameState.TimeUp:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(newState), newState, "there is not such state");
            }

            OnGameStateChanged?.Invoke(newState);
        }

        private void HandleLiveSceen()
        {
            _pauseInputComponent.enabled = false;
            // Reloading the scene after 3 seconds respawns the player; the static fields keep
            // their values.
            Invoke(nameof(RespawnPlayer), 3f);
        }

        private void HandleGameOver()
        {
            _pauseInputComponent.enabled = false;
            AudioManager.instance.Play("GameOver");
            Invoke(nameof(ReturnStartMenuScene), 5f);
        }

        private void ReturnStartMenuScene()
        {
            SceneManager.LoadScene((int)Scene.MainMenu);
            // Static values survive this destruction; ResetPlayerAttributes is what zeroes them.
            Destroy(gameObject,2f);
            SceneManager.LoadScene((int) Scene.CreditsMenu);
        }

        private void HandlePlayGame()
        {
            SetCineMachineInitialPosition();
            if (!_pauseInputComponent.enabled) _pauseInputComponent.enabled = true;
        }

        private void SetCineMachineInitialPosition()
        { 
            // Takes the second virtual camera found; with fewer than two this throws
            // IndexOutOfRangeException before the null check is reached.
            _cinemachineCamera = FindObjectsOfType<CinemachineVirtualCamera>()[1];
            DetectPosibleNull(_cinemachineCamera);
            // Clearing the previous state makes the camera jump to the new position rather than
            // blend from where it was.
            _cinemachineCamera.PreviousStateIsValid = false;
            _cinemachineCamera.transform.position = new Vector3(-2f, 0, 0);
        }

        public static void ChangeScoreAmount(int amountToOperateWith)
        {
            Score += amountToOperateWith;
        }

        public static void AddOneCoin(int coinToAdd)
        {
            // Amounts above 1 become 1; 0 and negatives pass through, e.g. 5 adds 1 and -2
            // subtracts 2.
            if (coinToAdd > 1)
            {
                coinToAdd = 1;
            }
            CoinAmount += coinToAdd;
        }

        public static void CallUpdateScoreAction(int amountToAdd)
        {
            if(UpdateScore!=null)UpdateScore(amountToAdd);
        }
        
        public static void CallUpdateCoinAction(int amountToAdd)
        {
            if(UpdateCoins!=null)UpdateCoins(amountToAdd);
        }

        public void LoseOneLife()
        {
            PlayerLives -= 1;
        }

        private void RespawnPlayer()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        public void SetSpawnPosition(Vector3 newPosition)
        {
            _hasCheckPoint = true;
            _respawnPosition = newPosition;
        }

        private void SetCamera()
        {
            _cinemachineCamera.PreviousStateIsValid = false;
            _cinemachineCamera.transform.position = new Vector3(-2f, 0, 0);
        }

        public static void ResetPlayerAttributes()
        {
            // Fields are written directly, skipping the setters, so no state change or event
            // follows; _time and the stored respawn point are left as they are.
            _hasCheckPoint = false;
            _playerLives = 3;
            _score = 0;
            _coinAmount = 0;
        }

        public void  FinishLevelGoCredits()
        {
            Debug.Log("cargaaaaaaaaa");
            SceneManager.LoadScene((int) Scene.CreditsMenu);
        }
    }
}
