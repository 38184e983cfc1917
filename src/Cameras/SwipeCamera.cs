/*
 * Snaps the camera between fixed positions: a horizontal swipe of more than SwipeDistance screen
 * pixels moves it to the next position on that side, through the camera's SmoothMover.
 */
using Assets.Plugins.RichUnity.Utils;
using UnityEngine;

namespace Assets.Scripts.Cameras
{
    [RequireComponent(typeof(SmoothMover))]
    public class SwipeCamera : MonoBehaviour
    {
        public Vector3[] Positions;
        public float SwipeDistance = 50f;
        public int CurrentPositionIndex { get; private set; }
        private float swipeStartX;

        public void FindCurrentPositionIndex()
        {
            var x = transform.position.x;
            for (int i = 0; i < Positions.Length; i++)
            {
                if (Mathf.Abs(Positions[i].x - x) < Mathf.Abs(Positions[CurrentPositionIndex].x - x))
                {
                    CurrentPositionIndex = i;
                }
            }
        }

        public void MoveToCurrentPosition()
        {
            GetComponent<SmoothMover>().TargetPosition = Positions[CurrentPositionIndex];
        }

        public void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                swipeStartX = Input.mousePosition.x;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                var swipe = Input.mousePosition.x - swipeStartX;
                if (Mathf.Abs(swipe) > SwipeDistance)
                {
                    // Swiping left shows the room on the right.
                    CurrentPositionIndex = Mathf.Clamp(CurrentPositionIndex + (swipe < 0 ? 1 : -1), 0, Positions.Length - 1);
                    MoveToCurrentPosition();
                }
            }
        }
    }
}
