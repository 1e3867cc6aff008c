/*
 * Calls RespondWhenMarioHitMe on the Blocks component above a "Block" collider, but only when the
 * first contact normal's y is negative.
 */
using Monobehaviours.scenary;
using UnityEngine;

namespace Monobehaviours.Player
{
    public class HeadHitBlock : MonoBehaviour
    {
        private void OnCollisionEnter2D(Collision2D other)
        {
            if (other.collider.gameObject.CompareTag("Block"))
            {
                if (other.GetContact(0).normal.y < 0)
                {
                    other.gameObject.GetComponentInParent<Blocks>()
                        .RespondWhenMarioHitMe();
                }
            }
        }
    }
}
