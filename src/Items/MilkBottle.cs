/*
 * Lets the pet drink from a bottle in several timed sucks. StartSuck checks the pony's state,
 * freezes the bottle, blocks dragging and starts a looped one-second timer whose end calls Suck;
 * LateUpdate then holds the bottle at the mouth. Each Suck advances suckCount and the sprite,
 * feeding the pony on the third. EndOfAnimation at that point calls StopSuck, which removes the
 * bottle from the saved play items and destroys it.
 */
using System.Collections.Generic;
using Assets.Plugins.RichUnity.Audio;
using Assets.Plugins.RichUnity.Timers;
using Ponies;
using Ponies.Appearance;
using UnityEngine;

namespace Assets.Scripts.Items
{
    public class MilkBottle : Toy, ISuckable
    {
        private SoundSource soundSource;
        private Animator animator;
        private SpriteRenderer spriteRenderer;
        bool sucking;
        public Sprite[] Sprites;
        /// <summary>
        /// Counts sucks so far: 0 when full, 3 when empty; it indexes Sprites, so Sprites needs at
        /// least four entries.
        /// </summary>
        int suckCount;

        FoodDescription foodDescription;
        private Transform mouth;

        UnityEventTimer nextSuckTimer = new UnityEventTimer();

        protected override void Awake()
        {
            base.Awake();
            suckCount = 0;
            animator = GetComponent<Animator>();
            spriteRenderer = GetComponent<SpriteRenderer>();
            foodDescription = GetComponent<FoodDescription>();
            sucking = false;
        }

        public override void Start()
        {
            base.Start();
            soundSource = GetComponent<SoundSource>();
            // Shows the full-bottle sprite at index 0.
            spriteRenderer.sprite = Sprites[suckCount];
            nextSuckTimer.TimeLimit = 1f;
            nextSuckTimer.EndedEvent.AddListener(Suck);
        }

        private void Update()
        {
            // The timer advances only here, by frame time.
            nextSuckTimer.Update(Time.deltaTime);
        }

        /// <summary>
        /// Running after the frame's Updates, the bottle takes the mouth's final position and
        /// rotation, offset by 0.01 on z.
        /// </summary>
        public void LateUpdate()
        {
            if (sucking)
            {
                if (pony.DragEnabled)
                {
                    pony.DragEnabled = false;
                }
                Vector3 pos = mouth.transform.position;
                pos.z -= 0.01f;
                transform.position = pos;
                transform.rotation = mouth.transform.rotation;
            }
        }


        public override void Activate()
        {
            pony.StartSuck(transform);
            nextSuckTimer.Looped = true;
            nextSuckTimer.Start();
        }

        public void StartSuck()
        {
            // Refused when the pony is not Normal, is already sucking something, or the bottle is
            // empty (suckCount 3).
            if (pony != null && pony.ponyData.state == Ponies.PonyData.PonyState.Normal && !sucking && suckCount < 3)
            {
                if (pony.Sucking)
                { return; }
                mouth = pony.GetComponentInChildren<Mouth>().transform;
                // A trigger collider and kinematic body with zeroed velocity keep physics from
                // pushing the bottle while it sits at the mouth.
                GetComponent<Collider2D>().isTrigger = true;
                rigidBody.isKinematic = true;
                rigidBody.velocity = Vector2.zero;
                rigidBody.angularVelocity = 0;
                Activate();
                sucking = true;
                // A pony z of 5 or less gives sorting order 601, otherwise 599.
                GetComponent<SpriteRenderer>().sortingOrder = pony.Position.z <= 5 ? 601 : 599;
                GetComponent<Dragging.DraggableItem>().CanDrag = false;
            }
        }


        public void Suck()
        {
            animator.enabled = true;
            soundSource.PlaySound();
            pony.DragEnabled = false;
            pony.SetMood(Mood.Good);
            // Example: the third call takes suckCount from 2 to 3, shows Sprites[3] and feeds the
            // pony with the FoodDescription value; later calls only replay sound and animation.
            suckCount++;

            if (suckCount < 4)
            {
                spriteRenderer.sprite = Sprites[suckCount];
                if (suckCount == 3)
                {
                    pony.Feed(foodDescription.Value, false, false);
                }
            }
        }

        public void StopSuck()
        {
            if (pony != null)
            {
                if (sucking)
                {
                    animator.enabled = false;
                    pony.StopSuck(transform);
                    nextSuckTimer.Looped = false;
                    nextSuckTimer.EndNoEvent();
                    sucking = false;
                    // Drops the bottle's record from the current room so it is not restored on the
                    // next load.
                    Items.PlayItemsManager.Instance.Remove(this);
                    Destroy(gameObject);
                }
            }
        }

        /// <summary>
        /// Animation-end callback; it ends sucking only once suckCount has reached 3.
        /// </summary>
        public void EndOfAnimation()
        {
            animator.enabled = false;
            if (suckCount == 3)
            {
                StopSuck();
            }
        }

        protected override void OnTriggerEnter2D(Collider2D collision)
        {
            // While the bottle is at the mouth, the base trigger handling is skipped.
            if (!sucking)
            {
                base.OnTriggerEnter2D(collision);
            }
        }

        protected override void OnTriggerExit2D(Collider2D collision)
        {
            if (!sucking)
            {
                base.OnTriggerExit2D(collision);
            }
        }
    }
}
