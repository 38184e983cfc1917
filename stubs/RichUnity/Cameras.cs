// Stands in for the RichUnity plugin's cameras: mouse-drag panning and a camera rising after its target.
using Assets.Plugins.RichUnity.Utils;
using UnityEngine;

namespace Assets.Plugins.RichUnity.Cameras
{
    [RequireComponent(typeof(SmoothMover))]
    public class SmoothPanningCamera : MonoBehaviour
    {
        public bool MouseInputEnabled = true;
        private Vector3 lastMousePosition;

        private SmoothMover Mover => GetComponent<SmoothMover>();

        public void MoveTo(Vector3 position)
        {
            Mover.TargetPosition = position;
        }

        public void MoveBy(Vector3 offset)
        {
            Mover.TargetPosition += offset;
        }

        void Update()
        {
            // Dragging pans sideways so the world point under the mouse stays under it.
            if (MouseInputEnabled && Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0))
            {
                var camera = GetComponent<Camera>();
                var delta = camera.ScreenToWorldPoint(lastMousePosition) - camera.ScreenToWorldPoint(Input.mousePosition);
                if (delta.x != 0) MoveBy(new Vector3(delta.x, 0, 0));
            }
            lastMousePosition = Input.mousePosition;
        }
    }

    // Rises toward its target's height, never above UpperPositionLimit.y and never downward.
    public class FollowingSideCamera : MonoBehaviour
    {
        public Transform Target;
        public Vector3 UpperPositionLimit;
        public float Speed = 5f;

        void Update()
        {
            var y = Target ? Mathf.Min(Target.position.y, UpperPositionLimit.y) : UpperPositionLimit.y;
            var position = transform.position;
            if (y > position.y)
            {
                position.y = Mathf.Lerp(position.y, y, Speed * Time.deltaTime);
                transform.position = position;
            }
        }
    }
}
