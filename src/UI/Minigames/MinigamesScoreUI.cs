/*
 * Shows the running score and the coins earned in a minigame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Minigames
{
    public class MinigamesScoreUI : MonoBehaviour
    {
        public static MinigamesScoreUI Instance { get; private set; }
        public Text ScoreText;
        public Text CoinText;

        public void Awake()
        {
            Instance = this;
        }
    }
}
