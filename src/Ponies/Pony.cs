// The pet: its needs and state, mood, sucking, feeding, flying and whether it can be dragged.
using Assets.Plugins.RichUnity.Audio;
using Assets.Plugins.RichUnity.Properties;
using Assets.Scripts.Dragging;
using Ponies.Appearance;
using UnityEngine;

namespace Ponies
{
    public class Pony : MonoBehaviour
    {
        /// <summary>
        /// Upper bound for every need; AddProperty and SetProperty clamp values into the range 0 to
        /// MaxValue.
        /// </summary>
        public const int MaxValue = 10;

        public PonyData ponyData;
        public PonyBody body;
        public BubbleContainer BubbleContainer;
        public Animator Animator;
        public SoundSource EatSound;
        /// <summary>
        /// A flying pony hovers (no gravity) while CanFly.
        /// </summary>
        public bool Flyer;

        /// <summary>
        /// Starts true; Start passes it through the CanFly setter so that a Flyer begins with
        /// gravity off.
        /// </summary>
        private bool canFly = true;
        private Transform suckedItem;

        public Mood Mood { get; private set; }

        public bool Sucking { get { return suckedItem != null; } }

        public Vector3 Position { get { return body.transform.position; } }

        public bool CanFly
        {
            get { return canFly; }
            // On a Flyer, true sets the gravity scale to 0 so it hovers, and false sets it to 1 so
            // it falls; for any other pony only the flag changes.
            set
            {
                canFly = value;
                if (Flyer)
                    GetComponentInChildren<Rigidbody2D>().gravityScale = value ? 0f : 1f;
            }
        }

        public bool DragEnabled
        {
            get { return GetComponentInChildren<DraggablePony>().CanDrag; }
            set { GetComponentInChildren<DraggablePony>().CanDrag = value; }
        }

        private void Start()
        {
            CanFly = canFly;
        }

        private void Update()
        {
            // CanFly is off only while the pony is held, so a held pony stays idle until released.
            if (ponyData.state == PonyData.PonyState.Idle && canFly)
                SetState(PonyData.PonyState.Normal);
        }

        public void SetState(PonyData.PonyState state)
        {
            ponyData.state = state;
            // Leaving Normal while sucking tells the held item to stop, so the item must carry an
            // ISuckable component.
            if (state != PonyData.PonyState.Normal && Sucking)
                suckedItem.GetComponent<ISuckable>().StopSuck();
        }

        public void SetMood(Mood mood)
        {
            Mood = mood;
        }

        public void AddProperty(Property property, int value)
        {
            // Example: a CurrentValue of 8 plus 5 is clamped to 10, and 2 plus -5 is clamped to 0.
            property.CurrentValue = Mathf.Clamp(property.CurrentValue + value, 0, MaxValue);
        }

        public void SetProperty(Property property, int value)
        {
            property.CurrentValue = Mathf.Clamp(value, 0, MaxValue);
        }

        /// <summary>
        /// Adds to Satiety with the same clamp and always sets the mood to Good; the eat animation
        /// and the sound are skipped when their component is not assigned.
        /// </summary>
        public void Feed(int value, bool chew, bool playSound)
        {
            AddProperty(ponyData.Satiety, value);
            SetMood(Mood.Good);
            if (chew && Animator)
                Animator.SetTrigger("Eat");
            if (playSound && EatSound)
                EatSound.PlaySound();
        }

        public void StartSuck(Transform item)
        {
            suckedItem = item;
        }

        public void StopSuck(Transform item)
        {
            // Only the item that is currently held can end the suck; a call with any other item
            // changes nothing, and a matching call also turns dragging back on.
            if (suckedItem == item)
            {
                suckedItem = null;
                DragEnabled = true;
            }
        }
    }
}
