/*
 * Declares a coroutine that moves an item and a method that disables it.
 */
using System.Collections;

namespace Monobehaviours.scenary
{
    interface IItemsBehaviour
    {
        IEnumerator MoveItem();

        void DisableItem();

    }
}
