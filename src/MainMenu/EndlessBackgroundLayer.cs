/*
 * Scrolls an object along x toward EndX by the static Speed each frame, shared by every layer, and
 * snaps it back to BeginX once it passes EndX.
 */
using UnityEngine;

namespace Assets.Scripts.MainMenu
{
    public class EndlessBackgroundLayer : MonoBehaviour
    {
        public static float Speed = 0.025f;

        public float EndX;
        public float BeginX;

        private bool movingRight;

        public void Start()
        {
            if (Speed < 0)
            {
                throw new System.ArgumentException("Speed can not be < 0");
            }

            // Direction comes from the endpoints: BeginX 0 and EndX 10 moves right and wraps once
            // x exceeds 10.
            movingRight = EndX > BeginX;
        }

        public void Update()
        {
            Vector3 pos = transform.position;

            float move = movingRight ? Speed : -Speed;
            pos.x = pos.x + move;

            if (movingRight)
            {
                if (pos.x > EndX)
                {
                    pos.x = BeginX;
                }
            }
            else
            {
                if (pos.x < EndX)
                {
                    pos.x = BeginX;
                }
            }

            transform.position = pos;
        }
    }
}
