// Stands in for the RichUnity plugin's UnityEventTimer: a countdown stepped by its owner.
using System;
using UnityEngine.Events;

namespace Assets.Plugins.RichUnity.Timers
{
    [Serializable]
    public class UnityEventTimer
    {
        public float TimeLimit;
        public bool Looped;
        public UnityEvent EndedEvent = new UnityEvent();

        public float CurrentTime { get; set; }
        public bool TimerOn { get; private set; }
        public float RemainingTime => TimeLimit - CurrentTime;

        public void Start()
        {
            CurrentTime = 0;
            TimerOn = true;
        }

        // A looped timer restarts before EndedEvent, so a listener may still stop it.
        public void Update(float deltaTime)
        {
            if (!TimerOn) return;
            CurrentTime += deltaTime;
            if (CurrentTime < TimeLimit) return;
            if (Looped) CurrentTime = 0;
            else TimerOn = false;
            EndedEvent.Invoke();
        }

        public void EndNoEvent()
        {
            TimerOn = false;
        }
    }
}
