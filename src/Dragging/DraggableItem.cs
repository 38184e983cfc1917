/*
 * Makes a play item draggable through physics. Awake adds a dynamic Rigidbody2D and a disabled
 * SpringJoint2D, and the base class's Update loop calls the drag hooks overridden here. During a
 * drag, the joint pulls the item toward Target, which follows the pointer, and the item's collider
 * becomes a trigger. Each drag frame checks whether the item is in the top fifth of the screen and
 * shows or hides the to-inventory prompt when that answer changes. Releasing the item there
 * removes it from the scene and adds its PlayItem back to the inventory.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Ponies;
using Assets.Scripts.UI;
using Assets.Scripts.Managers;
using Assets.Scripts.Items;
using UnityEngine.EventSystems;
using Assets.Plugins.RichUnity.Cameras;

namespace Assets.Scripts.Dragging
{
    public class DraggableItem : DraggableObject
    {
        public UnityEvent OnDragBeginEvent = new UnityEvent();
        public UnityEvent OnDragEndEvent = new UnityEvent();

        private Rigidbody2D rigidBody;
        private bool itemCanBeReturned = false;

        public override Vector2 Target
        {
            // Awake sets no connected body, so the connected anchor is a world-space point and
            // Target is where the spring pulls.
            get { return Joint.connectedAnchor; }
            set { Joint.connectedAnchor = value; }
        }

        private SpringJoint2D Joint { get; set; }

        #region methods

        #region override_methods

        public override void Awake()
        {
            base.Awake();

            MovingAreaPercent = 0.3f;

            rigidBody = this.gameObject.AddComponent<Rigidbody2D>();
            rigidBody.drag = 0f;
            rigidBody.bodyType = RigidbodyType2D.Dynamic;
            rigidBody.gravityScale = 1.5f;
            rigidBody.interpolation = RigidbodyInterpolation2D.Interpolate;

            Joint = this.gameObject.AddComponent<SpringJoint2D>();
            // A tiny rest distance, zero damping and frequency 20 make a stiff spring that keeps
            // the item just behind the pointer.
            Joint.autoConfigureDistance = false;
            Joint.distance = 0.005f;
            Joint.dampingRatio = 0f;
            Joint.frequency = 20f;
            Joint.enabled = false;
        }

        public override void OnDragBegin()
        {
            // do nothing if dragging is turned off
            if (!CanDrag) return;


            // Starting the anchor at the current position means the spring does not pull on the
            // first frame, and drag 100 damps the swing that the undamped joint would keep.
            Target = transform.position;
            rigidBody.drag = 100f;
            Joint.enabled = true;

            GrabPointer.Instance.Begin(this, false);

            if (GameStateManager.Instance != null)
                GameStateManager.Instance.State = GameStateManager.States.DragItem;


            GetComponent<Collider2D>().isTrigger = true;
            GetComponent<Rigidbody2D>().isKinematic = false;
            // disable angular velocity to prevent spinning big items
            GetComponent<Rigidbody2D>().angularVelocity = 0f;


            OnDragBeginEvent.Invoke();
        }

        public override void OnDragEnd()
        {
            // do nothing if dragging is turned off
            if (!CanDrag) return;

            Joint.enabled = false;

            // Keeps a quarter of the release speed as a throw; for example, 8 units/s becomes 2.
            // Drag then returns to zero, so the item falls under gravity scale 1.5.
            rigidBody.velocity *= 0.25f;
            rigidBody.drag = 0f;

            GrabPointer.Instance.End();

            if (GameStateManager.Instance != null)
                GameStateManager.Instance.State = GameStateManager.States.Play;


            GetComponent<Collider2D>().isTrigger = false;


            OnDragEndEvent.Invoke();

            // This flag was set by the last WhileDragging frame, so the drop position decides
            // whether the item is returned.
            if (itemCanBeReturned)
            {
                var playItem = GetComponent<PlayItem>();
                PlayItemsManager.Instance.Remove(playItem);
                Inventory.Instance.AddPlayItem(playItem);
                ToInventoryUI.Instance.Hide();
                Destroy(this.gameObject);
            }
        }

        public override void WhileDragging()
        {
            base.WhileDragging();

            var prevItemCanBeReturned = itemCanBeReturned;

            itemCanBeReturned = ItemInToInventoryArea();

            // Show and Hide are called only when the answer flips, not on every frame.
            if (prevItemCanBeReturned != itemCanBeReturned)
            {
                switch (itemCanBeReturned)
                {
                    case false:
                        ToInventoryUI.Instance.Hide();
                        break;
                    case true:
                        ToInventoryUI.Instance.Show();
                        break;
                }
            }
        }

        #endregion

        #region private_methods

        private bool ItemInToInventoryArea()
        {
            var itemPosition = this.transform.position;
            // Projects the screen point four fifths of the way up at the camera's distance to z =
            // 0 to get the world y of the return line; on an 800 px tall screen that is pixel row
            // 640.
            var threshold = Camera.main.ScreenToWorldPoint(new Vector3(0f,
                Screen.height - Screen.height / 5f,
                -Camera.main.transform.position.z)).y;
            var isHigherThanThreshold = itemPosition.y > threshold;

            if (isHigherThanThreshold)
            {
                var playItem = GetComponent<PlayItem>();
                // Non-food items can always be returned; food can be returned only when IsFull.
                return !(playItem is Food) || (playItem as Food).IsFull;
            }
            return false;
        }

        #endregion

        #endregion
    }
}
