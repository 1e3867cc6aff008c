/*
 * Shows the in-game panel matching the current GameState, listening to GameManager from Awake
 * until OnDestroy, and starts play by setting the PlayGame state in Start.
 */
using UnityEngine;

namespace Monobehaviours.ui
{
    public class MenuIngameManager : MonoBehaviour
    {
        public GameObject _pauseMenu;
        public GameObject _gameOverPanel;
        public GameObject _timeUpPanel;
        public GameObject _livesPanel;
        private void Awake()
        {
            GameManager.OnGameStateChanged += GameManagerOnOnGameStateChanged;
        }

        private void Start()
        {
            GameManager.Instance.UpdateGameState(GameState.PlayGame);
        }

        private void GameManagerOnOnGameStateChanged(GameState state)
        {
            // At most one panel matches a state; for PlayGame all four are hidden.
            _pauseMenu.SetActive(state == GameState.Pause);
            _gameOverPanel.SetActive(state == GameState.GameOver);
            _timeUpPanel.SetActive(state == GameState.TimeUp);
            _livesPanel.SetActive(state == GameState.LiveScreen);
        }

        private void OnDestroy()
        {
            GameManager.OnGameStateChanged -= GameManagerOnOnGameStateChanged;
        }
    }
}
