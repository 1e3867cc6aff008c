/*
 * Shows GameManager's life count as text; OnEnable re-reads it each time the object is activated,
 * so a panel shown again displays the current lives.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Monobehaviours.ui
{
    public class LivesCounter : MonoBehaviour
    {
        private Text _numberLivesText;

        private void Awake()
        {
            _numberLivesText = GetComponent<Text>();
        }

        private void Start()
        {
            _numberLivesText.text = GameManager.Instance.PlayerLives.ToString();
        }

        private void OnEnable()
        {
            _numberLivesText.text = GameManager.Instance.PlayerLives.ToString();
        }
    }
}
