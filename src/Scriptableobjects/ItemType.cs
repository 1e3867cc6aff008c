/*
 * Names the three item kinds: coin, health and star.
 */
namespace Scriptableobjects
{
    public enum ItemType
    {
        COIN,
        HEALTH,
        STAR
    }
}
