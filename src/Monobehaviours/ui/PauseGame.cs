/*
 * Pause menu state driven by enable and disable. Enabling it pauses the current audio, plays
 * "PauseMenu", sets timeScale to 0 and turns off player movement. Disabling it reverses each of
 * these steps.
 */
using Audio;
using Monobehaviours.Player;
using UnityEngine;

namespace Monobehaviours.ui
{
    public class PauseGame : MonoBehaviour
    {
        private ControlChildrenAndColliders _disableMovementController;
        private void Awake()
        {
            _disableMovementController = FindObjectOfType<ControlChildrenAndColliders>();
        }
        private void OnEnable()
        {
            AudioManager.instance.PauseCurrentAudio();
            AudioManager.instance.Play("PauseMenu");
            // Because timeScale is 0, scaled time stops: Time.deltaTime is 0 and physics steps
            // stop.
            Time.timeScale = 0;
            _disableMovementController.SetActivationControlsMovement(false);
        }
        private void OnDisable()
        {
            Time.timeScale = 1;
            // The null check skips unpausing when no AudioManager instance exists.
            if (AudioManager.instance != null)
            {
                AudioManager.instance.UnPauseAudio();
            }

            _disableMovementController.SetActivationControlsMovement(true);
        }
    }
}
