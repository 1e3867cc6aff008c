/*
 * Drives the credits screen: its Animator plays at triple speed while any key is held, a button
 * can load the main menu, and InitBlincking starts a loop that blinks the menu button's text.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Monobehaviours.ui

{
    public class Credits : MonoBehaviour
    {
        private Animator _animator;
        private Text _buttonToMainMenuText;
        private float _timer;
        
        private void Awake()
        {
            _animator = GetComponent<Animator>();
            _timer = 0;
        }

        private void Start()
        {
            _buttonToMainMenuText = GameObject.FindGameObjectWithTag("MainMenuButton")
                .GetComponentInChildren<Text>();
        }

        private void Update()
        {
            if (Input.anyKey)
                _animator.speed = 3f;
            else
            {
                _animator.speed = 1f;
            }
        }


        public void ReturnToMainMenu()
        {
            // The enum value is the build index, so MainMenu loads scene 0.
            SceneManager.LoadScene((int) Scene.MainMenu);
        }

        private IEnumerator BlinkingText()
        {
            while (true)
            {
                // _timer cycles over one second: from 0.5 s the text is shown, at 1 s it is hidden
                // and the cycle restarts, so it is visible for the second half of each second.
                _timer += Time.deltaTime;
                if (_timer >= 0.5f) _buttonToMainMenuText.enabled = true;
                if (_timer >= 1f)
                {
                    _buttonToMainMenuText.enabled = false;
                    _timer = 0;
                }

                yield return null;
            }
        }

        public void InitBlincking()
        {
            StartCoroutine(BlinkingText());
        }
    }
}
