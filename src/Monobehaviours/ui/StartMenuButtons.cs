using UnityEngine;
using UnityEngine.SceneManagement;

namespace Monobehaviours.ui
{
    public class StartMenuButtons : MonoBehaviour
    {
        public void QuitGame()
        {
            #if UNITY_EDITOR
            Debug.Log( "QUITGAME");
            #else 
            Application.Quit();
            #endif
        }
        public void ChangeToGameScene(int sceneIndex)
        {
            GameManager.ResetPlayerAttributes();
            SceneManager.LoadScene(sceneIndex);
        }
    }
}
