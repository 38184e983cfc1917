/*
 * Drags a pony with its required TargetJoint2D, whose target is the drag Target and which is
 * enabled only between drag begin and end. When a drag begins, the pony's flying is turned off,
 * the grab pointer and game state are set for a pony drag, and a pony that is neither dead nor
 * idle is switched to idle. When the drag ends, flying and the play state are restored.
 */
using Ponies;
using Assets.Scripts.Managers;
using State = Ponies.PonyData.PonyState;
using UnityEngine;

namespace Assets.Scripts.Dragging
{
    [RequireComponent(typeof(Rigidbody2D))]
    [RequireComponent(typeof(TargetJoint2D))]
    public class DraggablePony : DraggableObject
    {
        public Pony Pony { get; private set; }

        public override Vector2 Target
        {
            get
            {
                return TargetJoint.target;
            }
            set
            {
                TargetJoint.target = value;
            }
        }

        private TargetJoint2D TargetJoint { get; set; }

        public override float DraggingOffsetY
        {
            get
            {
                // Center of the sprite's bounds in sprite units, raised by 0.5.
                return GetComponent<SpriteRenderer>().sprite.bounds.center.y + 0.5f;
            }
        }

        #region Methods

        public override void Awake()
        {
            base.Awake();

            MovingAreaPercent = 0.5f;
            TargetJoint = GetComponent<TargetJoint2D>();
            // The Pony component is on this object's grandparent.
            Pony = transform.parent.parent.GetComponent<Pony>();
        }

        public override void OnDragBegin()
        {
            // do nothing if dragging is turned off
            if (!CanDrag) return;


            Pony.CanFly = false;
            TargetJoint.enabled = true;

            GrabPointer.Instance.Begin(this, true);

            if (GameStateManager.Instance != null)
                GameStateManager.Instance.State = GameStateManager.States.DragPony;

            if (Pony.ponyData.state != State.Death && Pony.ponyData.state != State.Idle)
            {
                Pony.SetState(State.Idle);
            }
        }

        public override void OnDragEnd()
        {
            // do nothing if dragging is turned off
            if (!CanDrag) return;

            Pony.CanFly = true;
            TargetJoint.enabled = false;

            GrabPointer.Instance.End();

            if (GameStateManager.Instance != null)
                GameStateManager.Instance.State = GameStateManager.States.Play;
        }

        #endregion
    }
}
