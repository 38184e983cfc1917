// Stands in for the RichUnity plugin's Lerper: a shown-and-grown UI effect (popups, windows).
using UnityEngine;

namespace Assets.Plugins.RichUnity.Lerps
{
    // Increase activates the object and scales it from FromScale to ToScale over Duration;
    // with HideOnEnd (one-shot popups) it is deactivated again when done.
    public class Lerper : MonoBehaviour
    {
        public Vector3 FromScale = Vector3.zero;
        public Vector3 ToScale = Vector3.one;
        public float Duration = 0.5f;
        public bool HideOnEnd;
        public float Value { get; private set; }
        public bool Lerping { get; private set; }

        public void Increase()
        {
            gameObject.SetActive(true);
            Value = 0;
            Lerping = true;
            transform.localScale = FromScale;
        }

        void Update()
        {
            if (!Lerping) return;
            Value = Duration > 0 ? Mathf.Min(1, Value + Time.deltaTime / Duration) : 1;
            transform.localScale = Vector3.Lerp(FromScale, ToScale, Value);
            if (Value < 1) return;
            Lerping = false;
            if (HideOnEnd) gameObject.SetActive(false);
        }
    }
}
