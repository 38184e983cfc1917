/*
 * A play item that the pony uses: its trigger remembers the pony it touches, and a drag that
 * ends on the pony starts sucking when the item is suckable, or activates it otherwise.
 */
using Assets.Scripts.Dragging;
using Ponies;
using UnityEngine;

namespace Assets.Scripts.Items
{
    public class Toy : PlayItem
    {
        protected Pony pony;

        protected Rigidbody2D rigidBody
        {
            get { return GetComponent<Rigidbody2D>(); }
        }

        protected override void Awake()
        {
            base.Awake();
            var draggable = GetComponent<DraggableItem>();
            if (draggable != null)
            {
                draggable.OnDragEndEvent.AddListener(OnDragEnd);
            }
        }

        public virtual void Start()
        {
        }

        public virtual void Activate()
        {
        }

        protected override void OnTriggerEnter2D(Collider2D collider)
        {
            base.OnTriggerEnter2D(collider);
            var touched = collider.GetComponentInParent<Pony>();
            if (touched != null)
            {
                pony = touched;
            }
        }

        protected override void OnTriggerExit2D(Collider2D collider)
        {
            base.OnTriggerExit2D(collider);
            if (pony != null && collider.GetComponentInParent<Pony>() == pony)
            {
                pony = null;
            }
        }

        private void OnDragEnd()
        {
            if (pony == null) return;
            var suckable = this as ISuckable;
            if (suckable != null)
            {
                suckable.StartSuck();
            }
            else
            {
                Activate();
            }
        }
    }
}
