/*
 * Shared minigame flow on top of GameController. Every score change updates the score text, and
 * entering a new range of ScoreRange points adds coins to EarnedCoins. Start loads or creates this
 * minigame's saved record, keyed by the title of the descriptor for the active scene. On defeat,
 * the coins are added to the balance and saved, the high score is updated, a record-dependent
 * sound plays and the game-over window is filled and shown. Disabling the controller also saves
 * the coins, at most once.
 */
using Assets.Plugins.RichUnity.Audio;
using Assets.Plugins.RichUnity.Properties;
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.Coins;
using Assets.Scripts.Managers;
using Assets.Scripts.Save.Data;
using Assets.Scripts.Save.DataLoaders;
using Assets.Scripts.UI.Minigames;
using Games;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Scripts.Games
{
    public abstract class MinigameController : GameController
    {
        public Property Score;
        public int CoinPerScoreRange = 1;
        public int ScoreRange = 1;
        public bool ShowContinueGameWindow;
        public int MinScoreToShowContinueGameWindow;

        public bool ApplyAddition;
        public int AdditionScoreRange = 10;
        public int AdditionAmount = 1;

        public int EarnedCoins { get; private set; }

        public SoundSource VictorySoundSource;
        public SoundBundle VictorySoundBundle;

        private int prevCompletedRangeIndex;
        private bool coinsWereSaved;
        private MinigamesData.MinigameData minigameData;

        public override void Awake()
        {
            base.Awake();
            // Registered in Awake, so the listener is in place before Start initializes the score.
            Score.OnValueChangedEvent.AddListener(OnScoreValueChanged);
        }

        protected virtual void OnScoreValueChanged(Property score)
        {
            var ui = MinigamesScoreUI.Instance;
            // Integer division: with ScoreRange 5, scores 0 to 4 are range 0 and score 5 starts
            // range 1.
            var completedRangeIndex = Score.CurrentValue / ScoreRange;
            if (completedRangeIndex != prevCompletedRangeIndex)
            {
                prevCompletedRangeIndex = completedRangeIndex;

                var coinAmount = CoinPerScoreRange;
                if (ApplyAddition)
                {
                    // With AdditionScoreRange 10 and AdditionAmount 1, scores 1 to 10 give index 0
                    // and scores 11 to 20 give index 1, so a range completed at score 11 pays
                    // CoinPerScoreRange + 1.
                    var additionIndex = (Score.CurrentValue - 1) / AdditionScoreRange; // minus 1 to achieve addition to the coin PER SCORE only when surpassing new border value

                    // Clamps the index so the bonus is never negative.
                    if (additionIndex < 0)
                    {
                        additionIndex = 0;
                    }

                    var addition = AdditionAmount * additionIndex;
                    coinAmount += addition;
                }

                EarnedCoins += coinAmount;
                ui.CoinText.text = EarnedCoins.ToString();
            }

            ui.ScoreText.text = score.CurrentValue.ToString();
        }

        public override void Start()
        {
            base.Start();

            Score.Init();


            // Matches the active scene's name against SceneName; that descriptor's Title becomes
            // the save key.
            var minigameName = MinigamesManager.Instance.Descriptors.FirstOrDefault(d => d.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name).Title;

            var stableData = DataSaveManager.Instance.GetData<StableData>();
            var minigamesData = stableData.MinigamesData;
            // Creates the minigames container the first time it is needed.
            if (minigamesData == null)
            {
                stableData.MinigamesData = new MinigamesData();
                minigamesData = stableData.MinigamesData;
            }

            if (minigamesData.MinigamesDict.ContainsKey(minigameName))
            {
                minigameData = minigamesData.MinigamesDict[minigameName];
            }
            else
            {
                minigameData = new MinigamesData.MinigameData();
                minigamesData.MinigamesDict.Add(minigameName, minigameData);
            }
        }

        protected virtual void OnDisable()
        {
            SaveEarnedCoins();
        }

        protected virtual void SaveEarnedCoins()
        {
            // Prevents adding the same coins twice, since both defeat and OnDisable call this
            // method.
            if (coinsWereSaved)
            {
                return;
            }

            MasterOfCoin.Instance.CoinValue.AddValue(EarnedCoins);
            DataSaveManager.Instance.GetDataLoader<StableDataLoader>().Save();
            coinsWereSaved = true;
        }

        protected override void OnDefeatHappened()
        {
            base.OnDefeatHappened();

            SaveEarnedCoins();

            var coinUi = MinigameCoinUI.Instance;
            coinUi.Lerper.Increase();

            var gameOverUi = MinigameGameOverUI.Instance;

            RubyDisplay.Instance.transform.parent.parent.gameObject.SetActive(true);

            // Compared with the stored high score before it is overwritten, so the flag means a
            // new record.
            var newRecord = Score > minigameData.HighScore;
            if (newRecord)
            {
                minigameData.HighScore = Score;


                // Clip 1 plays on a new record and clip 0 otherwise.
                VictorySoundSource.SoundClip = VictorySoundBundle.Clips[1];
                VictorySoundSource.PlaySound();
                
            }
            else
            {
                VictorySoundSource.SoundClip = VictorySoundBundle.Clips[0];
                VictorySoundSource.PlaySound();
            }

            gameOverUi.SetScore(Score.CurrentValue, minigameData.HighScore, newRecord);
            gameOverUi.SetEarnedCoins(EarnedCoins);
            gameOverUi.WindowLerper.Increase();

            // Hides the score display and the pause control once the game-over window is shown.
            MinigamesScoreUI.Instance.gameObject.SetActive(false);
            Managers.GamePauser.Instance.gameObject.SetActive(false);
        }
    }
}
