/*
 * The prompt shown while a dragged item is over the to-inventory zone at the screen's top.
 */
using UnityEngine;

namespace Assets.Scripts.UI
{
    public class ToInventoryUI : MonoBehaviour
    {
        public static ToInventoryUI Instance { get; private set; }

        public void Awake()
        {
            Instance = this;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
