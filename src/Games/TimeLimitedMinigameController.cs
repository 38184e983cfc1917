/*
 * A minigame played against a clock: the timer starts with the game, and the game is lost when
 * the time runs out.
 */
using Assets.Plugins.RichUnity.Timers;
using UnityEngine;

namespace Assets.Scripts.Games
{
    public abstract class TimeLimitedMinigameController : MinigameController
    {
        public UnityEventTimer GameTimer;
        private bool timeIsUp;

        public override void Awake()
        {
            base.Awake();
            GameTimer.EndedEvent.AddListener(() => timeIsUp = true);
        }

        public override void OnGameBegan()
        {
            base.OnGameBegan();
            timeIsUp = false;
            GameTimer.Start();
        }

        public override bool DefeatHappened
        {
            get { return timeIsUp; }
        }

        protected override void Update()
        {
            GameTimer.Update(Time.deltaTime);
            base.Update();
        }
    }
}
