/*
 * Sends the y coordinate of the first contact point with any collider tagged "Flag" up the
 * hierarchy to InitMarioInFlag.
 */
using UnityEngine;

namespace Monobehaviours.Player
{
    public class ArmTouchFlag : MonoBehaviour
    {
        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.collider.gameObject.CompareTag("Flag"))
            {
                var collisionToKnowHeight = other.GetContact(0).point.y;
                SendMessageUpwards("InitMarioInFlag", collisionToKnowHeight);
            }
        }
    }
}
