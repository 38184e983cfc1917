/*
 * Moves its object to a target over an arc of the given height in the given time.
 */
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public class JumpPerformer : MonoBehaviour
    {
        public bool Jumping { get; private set; }
        private Vector3 start;
        private Vector3 target;
        private float height;
        private float time;
        private float elapsed;

        // A jump in progress is replaced only when interrupt is set.
        public void Jump(Vector2 target, float height, float time, bool interrupt)
        {
            if (Jumping && !interrupt) return;
            start = transform.position;
            this.target = new Vector3(target.x, target.y, start.z);
            this.height = height;
            this.time = time;
            elapsed = 0;
            Jumping = true;
        }

        public void Update()
        {
            if (!Jumping) return;
            elapsed += Time.deltaTime;
            var t = time > 0 ? Mathf.Min(elapsed / time, 1f) : 1f;
            transform.position = Vector3.Lerp(start, target, t) + Vector3.up * (height * 4 * t * (1 - t));
            Jumping = t < 1;
        }
    }
}
