/*
 * Base class for pointer dragging. OnMouseDown starts a drag unless the pointer is over UI, and
 * Update then calls WhileDragging each frame the left button is held and End when it is released.
 * While dragging, Target follows the pointer plus MouseOffset. Near the left or right screen edge,
 * the panning camera moves horizontally toward it, and the camera's own mouse input stays off
 * until the drag ends.
 */
using Assets.Plugins.RichUnity.Cameras;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Dragging
{
    public abstract class DraggableObject : MonoBehaviour
    {
        public Vector2 MouseOffset;

        private bool draggingHappening = false;
        /// <summary>
        /// Fraction of half the screen width that forms each edge band that triggers panning.
        /// </summary>
        protected float MovingAreaPercent = 1f;


        #region Properties

        public abstract Vector2 Target { get; set; }

        public Rigidbody2D Rigidbody { get; set; }

        public virtual float DraggingOffsetY => this.transform.position.y;

        public bool CanDrag { get; set; }

        private SmoothPanningCamera PanningCamera => Camera.main.GetComponent<SmoothPanningCamera>();

        #endregion


        #region Methods

        public virtual void Awake()
        {
            Rigidbody = GetComponent<Rigidbody2D>();
            CanDrag = true;
        }

        public virtual void Start()
        {
        }

        public virtual void OnEnable()
        {
        }

        /// <summary>
        /// True when an EventSystem raycast at the mouse position hits any UI object.
        /// </summary>
        bool IsPointerOverUIObject()
        {
            PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
            eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            var results = new System.Collections.Generic.List<RaycastResult>();
            EventSystem.current.RaycastAll(eventDataCurrentPosition, results);

            return results.Count > 0;
        }

        private void OnMouseDown()
        {
            if (IsPointerOverUIObject())
            { return; }

            Begin();
        }
        
        public virtual void WhileDragging()
        {
            if (CanDrag)
            {
                var mousePosition = Input.mousePosition;
                // Depth from the camera to this object's z plane, so the projected point lands in
                // the object's plane.
                mousePosition.z = -Camera.main.transform.position.z + this.transform.position.z;


                Target = (Vector2)Camera.main.ScreenToWorldPoint(mousePosition) + MouseOffset;

                // For example, on a 1000 px wide screen with 0.3 each band is 150 px, so panning
                // happens at x ≤ 150 or x ≥ 850. At 1 the bands meet at 500, so every x pans.
                float movingAreaWidth = Screen.width / 2f * MovingAreaPercent;
                float maxX = Screen.width - movingAreaWidth;

                if (mousePosition.x <= movingAreaWidth || mousePosition.x >= maxX)
                {
                    var targetPosition = (Vector3)Target;
                    // ignore cameras y position shifting
                    targetPosition.y = PanningCamera.transform.position.y;
                    targetPosition.z = PanningCamera.transform.position.z;
                    PanningCamera.MoveTo(targetPosition);
                }
            }
        }

        #region Dragging

        public void Update()
        {
            if (draggingHappening)
            {
                if (Input.GetMouseButton(0))
                {
                    WhileDragging();
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    End();
                }
            }
        }

        public void Begin()
        {
            if (CanDrag)
            {
                if (!draggingHappening)
                {
                    if (PanningCamera != null)
                        PanningCamera.MouseInputEnabled = false;

                    OnDragBegin();
                    // Runs once immediately so Target is placed on the press frame, before the
                    // flag hands control to Update.
                    WhileDragging();

                    draggingHappening = true;
                }
            }
        }

        public void End()
        {
            if (CanDrag)
            {
                if (PanningCamera != null)
                    PanningCamera.MouseInputEnabled = true;

                // Cleared before OnDragEnd, so the hook runs with dragging already stopped.
                draggingHappening = false;

                OnDragEnd();
            }
        }

        public virtual void OnDragBegin()
        {
        }

        public virtual void OnDragEnd()
        {
        }

        #endregion

        #endregion
    }
}
