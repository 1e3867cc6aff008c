/*
 * Switches between two Cinemachine camera states by playing animator states. The Awake method
 * stores this object's Animator in a static field, so StartChangeVirtualCamera only works after
 * Awake has run. CineMachineSwitcher alternates the states: the first call plays "SubWorldCamera",
 * the next plays "SurfaceCamera", and so on, because the flag flips before each Play.
 */
using UnityEngine;

namespace Monobehaviours.camera
{
    public class ChangeVirtualCamera : MonoBehaviour
    {
        private static Animator _cineMachineAnimator;

        private void Awake()
        {
            _cineMachineAnimator = GetComponent<Animator>();
        }

        public static void StartChangeVirtualCamera()
        {
            CineMachineSwitcher.SwitchState(_cineMachineAnimator);
        }
    }

    public static class CineMachineSwitcher
    {
        private static bool _isDefaultSurfaceCamera = true;
        
        private static void PlayCorrectCineMachineAnimator(string stateName, Animator cineMachineAnimator)
        {
            _isDefaultSurfaceCamera = !_isDefaultSurfaceCamera;
            cineMachineAnimator.Play(stateName);
        }
        
        public static void SwitchState(Animator cineMachineAnimator)
        {
            var cineState = _isDefaultSurfaceCamera ? "SubWorldCamera" : "SurfaceCamera";
            PlayCorrectCineMachineAnimator(cineState, cineMachineAnimator);
        }
    }
}
