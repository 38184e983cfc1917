/*
 * Washes one pony while it stands under the shower. The first Pony-tagged collider staying in the
 * trigger becomes the focus and starts a looped timer. Each time the timer ends, the pony gains 1
 * Hygiene, one bubble is removed, and a new random limit is drawn. Leaving the trigger or calling
 * ClearFocus drops the focus and stops the timer.
 */
using Assets.Plugins.RichUnity.Audio;
using Assets.Plugins.RichUnity.Timers;
using Ponies;
using UnityEngine;

namespace Assets.Scripts.Items
{
    public class ShowerWashArea : MonoBehaviour
    {
        public UnityEventTimer DamageTimer;

        private Pony pony;

        private float BeginWashTime = 3.0f;
        private float EndWashTime = 5.0f;

        public void Start()
        {
            DamageTimer.EndedEvent.AddListener(OnDamageTimerEnded);
            DamageTimer.Looped = true;
        }

        private void OnDamageTimerEnded()
        {
            if(pony != null)
            {
                pony.AddProperty(pony.ponyData.Hygiene, 1);
                pony.BubbleContainer.Dec();
                DamageTimer.TimeLimit = NewTimeLimit();
            }
        }

        private void OnTriggerStay2D(Collider2D other)
        {
            if(pony == null && other.tag == "Pony")
            {
                // The tagged collider is on a child, so the Pony component is read from its
                // parent.
                pony = other.gameObject.transform.parent.GetComponent<Pony>();
                DamageTimer.TimeLimit = NewTimeLimit();
                DamageTimer.Start();
            }
        }

        private float NewTimeLimit()
        {
            // 3 to 5 seconds normally, 1.5 to 2.5 when the pony is soaped.
            return pony.BubbleContainer.IsSoaped ? Random.Range(BeginWashTime / 2, EndWashTime / 2) : Random.Range(BeginWashTime, EndWashTime);
        }

        public void Update()
        {
            if(pony != null)
            {
                DamageTimer.Update(Time.deltaTime);
            }
        }

        public void ClearFocus()
        {
            pony = null;
            DamageTimer.EndNoEvent();
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            if(other.gameObject.tag == "Pony")
            {
                ClearFocus();
            }
        }
    }
}
