/*
 * Lets other scripts switch parts of the player on and off. It can enable or disable both movement
 * controllers, stop or restart physics simulation on the Rigidbody2D, and activate the hit-box
 * parent or its children. The PauseGame script uses SetActivationControlsMovement to freeze and
 * restore input.
 */
using UnityEngine;

namespace Monobehaviours.Player
{
    public class ControlChildrenAndColliders : MonoBehaviour
    {
        public GameObject hitBoxesGameObject;
        private Rigidbody2D _rb;

        private void Awake()
        {
            _rb = GetComponent<Rigidbody2D>();
        }

        /// <summary>
        /// Both controllers are fetched with GetComponent on every call, so they must sit on this
        /// same GameObject.
        /// </summary>
        public void SetActivationControlsMovement(bool isActive)
        {
            GetComponent<MarioHorizontalController>().enabled = isActive;
            GetComponent<MarioVerticalController>().enabled = isActive;
        }

        public void SetGravitySimulation(bool isActive)
        {
            _rb.simulated = isActive;
        }

        public void SetActiveFatherHitBoxes(bool isActive)
        {
            hitBoxesGameObject.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// This changes only the direct children under the hit-box transform, not the parent's own
        /// active state.
        /// </summary>
        public void SetActiveChildrenOfHitBoxes(bool isActive)
        {
            if (hitBoxesGameObject.transform.childCount <= 0)
            {
                return;
            }

            var children = hitBoxesGameObject.transform;
            foreach (Transform child in children)
            {
                child.gameObject.SetActive(isActive);
            }
        }
    }
}
