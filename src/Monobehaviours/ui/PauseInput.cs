/*
 * Toggles between pause and play when P is pressed by sending the matching GameState to the
 * GameManager singleton.
 */
using UnityEngine;

namespace Monobehaviours.ui
{
    public class PauseInput : MonoBehaviour
    {
        private static bool _isPaused;
        private void OnEnable()
        {
            // Each enable starts in the unpaused state, so the first P press always requests
            // Pause.
            _isPaused = false;
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.P))
            {
                ChangeBetweenPlayAndPauseState();
            }
        }
        
        private static void ChangeBetweenPlayAndPauseState()
        {
            Singleton<GameManager>.Instance.UpdateGameState(ReturnCorrectState());
        }

        private static GameState ReturnCorrectState()
        {
            // The flag is flipped before the state is chosen, so a false-to-true flip returns
            // Pause.
            _isPaused = !_isPaused; 
            return !_isPaused ? GameState.PlayGame : GameState.Pause;
        }
    }
}
