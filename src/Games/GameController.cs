/*
 * Base state machine for games. Awake starts in Preparation, BeginGame switches to Play, and while
 * in Play, Update checks VictoryHappened and then DefeatHappened, calling the matching hook once
 * before switching state. Subclasses override both checks, which return false here.
 */
using UnityEngine;

namespace Assets.Scripts.Games
{
    public abstract class GameController : MonoBehaviour
    {
        #region enums

        public enum GameStates
        {
            Preparation,
            Play,
            Victory,
            Defeat
        }

        #endregion


        #region properties

        public GameStates State { get; private set; }

        #endregion

        #region methods

        public virtual void Awake()
        {
            State = GameStates.Preparation;
        }

        public virtual void BeginGame()
        {
            // Allowed from any state except Play, so it can also restart after Victory or Defeat;
            // OnGameBegan runs while State still holds the old value.
            if (State != GameStates.Play)
            {
                OnGameBegan();
                State = GameStates.Play;
            }
        }

        public virtual void OnGameBegan()
        {
        }

        public virtual void Start()
        {
        }

        public virtual bool VictoryHappened
        {
            get
            {
                return false;
            }
        }

        public virtual bool DefeatHappened
        {
            get
            {
                return false;
            }
        }

        protected virtual void OnVictoryHappened()
        {
        }

        protected virtual void OnDefeatHappened()
        {
        }

        protected virtual void Update()
        {
            if (State == GameStates.Play)
            {
                // If both checks are true in the same frame, victory wins.
                if (VictoryHappened)
                {
                    OnVictoryHappened();
                    State = GameStates.Victory;
                }
                else if (DefeatHappened)
                {
                    OnDefeatHappened();
                    State = GameStates.Defeat;
                }
            }
        }

        #endregion
    }
}
