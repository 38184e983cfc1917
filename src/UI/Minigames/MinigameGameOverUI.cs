/*
 * The game-over window: the final score, the high score, a new-record mark and the coins earned.
 */
using Assets.Plugins.RichUnity.Lerps;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.Minigames
{
    public class MinigameGameOverUI : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it is null until this object's Awake has run, and a later instance
        /// replaces an earlier one.
        /// </summary>
        public static MinigameGameOverUI Instance { get; private set; }
        public Lerper WindowLerper;
        public Text ScoreText;
        public Text HighScoreText;
        public Text EarnedCoinsText;
        public GameObject NewRecordMark;

        public void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Both numbers are shown as plain integer text, and nothing here compares score with
        /// highScore: the caller decides newRecord, which only shows or hides the mark.
        /// </summary>
        public void SetScore(int score, int highScore, bool newRecord)
        {
            ScoreText.text = score.ToString();
            HighScoreText.text = highScore.ToString();
            NewRecordMark.SetActive(newRecord);
        }

        public void SetEarnedCoins(int coins)
        {
            EarnedCoinsText.text = coins.ToString();
        }
    }
}
