/*
 * Base for potions that the pony drinks in timed sucks, each applying one effect. StartSuck checks
 * the pony, freezes the potion at the mouth and starts a looped one-second timer whose end calls
 * Suck; LateUpdate keeps it aligned with the mouth. The second Suck calls PotionEffect, which each
 * subclass supplies. The animation end after the third Suck calls StopSuck, which drops the potion
 * from the saved play items and destroys it.
 */
using System.Collections.Generic;
using Assets.Plugins.RichUnity.Audio;
using Assets.Plugins.RichUnity.Timers;
using Ponies;
using Ponies.Appearance;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Items.Potions
{
    public abstract class Potion : Toy, ISuckable
    {
        private SoundSource soundSource;
        private Animator animator;
        private SpriteRenderer spriteRenderer;
        bool sucking;
        public Sprite[] Sprites;
        /// <summary>
        /// Counts sucks so far; Start shows Sprites[0] and Suck indexes Sprites[suckCount - 1], so
        /// two sprites cover every step shown.
        /// </summary>
        int suckCount;

        private PotionDescription potionDescription;
        private Transform mouth;

        UnityEventTimer nextSuckTimer = new UnityEventTimer();

        protected override void Awake()
        {
            base.Awake();
            suckCount = 0;
            animator = GetComponent<Animator>();
            spriteRenderer = GetComponent<SpriteRenderer>();
            potionDescription = GetComponent<PotionDescription>();
            sucking = false;
        }

        public override void Start()
        {
            base.Start();
            soundSource = GetComponent<SoundSource>();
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
        /// Running after the frame's Updates, the potion takes the mouth's final pose, offset by
        /// 0.01 on z.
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
            // Refused unless the pony is Normal and not already sucking, and the potion is not
            // used up (suckCount 3).
            if (pony != null && pony.ponyData.state == Ponies.PonyData.PonyState.Normal && !sucking && suckCount < 3)
            {
                if (pony.Sucking)
                { return; }
                mouth = pony.GetComponentInChildren<Mouth>().transform;
                // A trigger collider and kinematic body with zeroed velocity keep physics from
                // moving the potion at the mouth.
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
            // Trace: the first call sets suckCount 1 and Sprites[0]; the second sets 2, shows
            // Sprites[1] and applies PotionEffect; the third sets 3 and changes no sprite, after
            // which EndOfAnimation calls StopSuck.
            suckCount++;

            if (suckCount < 3)
            {
                spriteRenderer.sprite = Sprites[suckCount - 1];
                if (suckCount == 2)
                {
                    PotionEffect();
                   
                }
            }
        }


        /// <summary>
        /// Runs once per potion, on the second suck, with the pony field already in use.
        /// </summary>
        public abstract void PotionEffect();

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
                    // Removes the record from the current room so the potion is not restored
                    // later.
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
            // While sucking, the base trigger handling is skipped.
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
