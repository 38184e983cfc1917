// Holds the soap bubbles on the pony as child objects; the shower washes them off one by one.
using UnityEngine;

namespace Ponies.Appearance
{
    public class BubbleContainer : MonoBehaviour
    {
        public bool IsSoaped
        {
            get
            {
                foreach (Transform bubble in transform)
                    if (bubble.gameObject.activeSelf) return true;
                return false;
            }
        }

        public void Dec()
        {
            foreach (Transform bubble in transform)
            {
                if (bubble.gameObject.activeSelf)
                {
                    bubble.gameObject.SetActive(false);
                    return;
                }
            }
        }
    }
}
