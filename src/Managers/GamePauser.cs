/*
 * Pauses and resumes the game by setting Time.timeScale to 0 or 1 and raising the matching
 * UnityEvent. Escape toggles between the two, and going to the background pauses without resuming
 * on return.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Managers
{
    public class GamePauser : MonoBehaviour
    {
        public UnityEvent PauseEvent;
        public UnityEvent ResumeEvent;

        public static GamePauser Instance;
        public bool Paused { get; private set; }

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(this.gameObject);
            }
        }

        private void OnDestroy()
        {
            Instance = null;
        }

        public void Pause()
        {
            // A time scale of 0 makes Time.deltaTime zero, which stops frame-time updates such as
            // the day clock and the loot countdown.
            Time.timeScale = 0;
            Paused = true;

            PauseEvent.Invoke();
        }

        public void Resume()
        {
            Time.timeScale = 1;
            Paused = false;

            ResumeEvent.Invoke();
        }

        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (Paused)
                {
                    Resume();
                }
                else
                {
                    Pause();
                }
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // Only the pause transition is handled; resuming is left to Escape or another caller.
            if (pauseStatus)
            {
                Pause();
            }
        }
    }
}
