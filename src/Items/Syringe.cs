/*
 * Heals a pony by injection. While the syringe is the grabbed object, it turns its left side
 * toward the nearest pony's head. While its trigger touches a pony, it counts progress, adding 1
 * Health per unit. After two units it ends the drag, drops its saved record and destroys itself.
 */
using System.Collections.Generic;
using Ponies;
using UnityEngine;

namespace Assets.Scripts.Items
{
    public class Syringe : Toy
    {
        public Sprite[] sprites;

        public float injSpeed;

        private SpriteRenderer spriteRenderer;

        private bool injected;

        private float percent = 0;
        /// <summary>
        /// percent drives the sprite and the end, healthPercent the Health ticks; both grow by
        /// injSpeed per second of contact.
        /// </summary>
        private float healthPercent = 0;

        protected override void Awake()
        {
            base.Awake();
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        public override void Start()
        {
            base.Start();
        }

        private Pony FindNearest()
        {
            if (PoniesManager.Instance != null && PoniesManager.Instance.Ponies != null)
            {
                Pony pony = null;
                // Linear scan over all ponies by head distance; an empty list returns null.
                float distance = float.MaxValue;
                var ponies = PoniesManager.Instance.Ponies;

                for (int i = 0; i < ponies.Count; i++)
                {
                    float d = (ponies[i].body.Head.transform.position - transform.position).magnitude;

                    if (d < distance)
                    {
                        distance = d;
                        pony = ponies[i];
                    }
                }

                return pony;
            }
            else
            {
                return null;
            }
        }

        public void LateUpdate()
        {
            if (GrabPointer.Instance != null && GrabPointer.Instance.DraggableObject != null && GrabPointer.Instance.DraggableObject.gameObject == this.gameObject)
            {
                // This local hides the inherited pony field inside the block.
                Pony pony = FindNearest();

                if (pony != null)
                {
                    Vector3 angle = transform.eulerAngles;
                    // Signed angle about z from the left axis to the head direction, so the
                    // syringe's left side points at the head.
                    float rotationZ = Vector3.SignedAngle(Vector3.left, pony.body.Head.transform.position - transform.position, Vector3.forward);
                    angle.z = rotationZ;
                    transform.eulerAngles = angle;
                    rigidBody.angularVelocity = 0;
                }
            }
            if (injected)
            {
                percent += injSpeed * Time.deltaTime;
                healthPercent += injSpeed * Time.deltaTime;

                if (healthPercent > 1f)
                {
                    // Resetting to 0 drops any overshoot, so one uninterrupted injection gives one
                    // or two Health, depending on whether healthPercent passes 1 again before
                    // percent passes 2.
                    healthPercent = 0;

                    pony.AddProperty(pony.ponyData.Health, 1);
                }

                if (percent > 2.0f)
                {
                    if (GrabPointer.Instance != null && GrabPointer.Instance.DraggableObject != null && GrabPointer.Instance.DraggableObject.gameObject == this.gameObject)
                    {
                        GrabPointer.Instance.DraggableObject.End();
                    }

                    if (PlayItemsManager.Instance != null)
                    {
                        PlayItemsManager.Instance.Remove(this);
                    }
                    Destroy(gameObject);
                    return;
                }
                // (int)percent is 0 during the first unit and 1 during the second; progress is
                // kept across exits, so a later contact resumes it.
                spriteRenderer.sprite = sprites[(int)percent];
            }
        }

        /// <summary>
        /// Empty: healing comes from trigger contact, not activation.
        /// </summary>
        public override void Activate()
        {
        }
        
        protected override void OnTriggerEnter2D(Collider2D collision)
        {
            base.OnTriggerEnter2D(collision);

            // Injection starts only if pony is set after the base handling.
            if (pony != null)
            {
                injected = true;
            }
        }

        protected override void OnTriggerExit2D(Collider2D collision)
        {
            base.OnTriggerExit2D(collision);
            // Any trigger exit pauses progress, whichever collider left.
            injected = false;
        }
    }
}
