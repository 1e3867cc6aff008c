/*
 * Lists the game's states; PlayerDeath switches to TimeUp when time runs out.
 */
using Scriptableobjects;
using UnityEngine;

namespace Monobehaviours.ui
{
    public enum GameState
    {
        PlayGame,
        Pause,
        LiveScreen,
        TimeUp,
        GameOver
    }
}
