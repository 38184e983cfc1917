/*
 * Toggles a shower from an in-world button: by WaterOn, a click either starts the water and
 * enables the wash collider, or stops the water and disables it.
 */
using UnityEngine;

namespace Assets.Scripts.Items
{
    public class Shower : MonoBehaviour
    {
        public WaterSource WaterSource;
        public InWorldButton UseButton;
        public Collider2D Collider;

        public void Start()
        {
            UseButton.OnClickEvent.AddListener(OnUseButtonClick);
        }

        private void OnUseButtonClick()
        {
            if(!WaterSource.WaterOn)
            {
                WaterSource.StartWater();
                Collider.enabled = true;
            }
            else
            {
                WaterSource.EndWater();
                Collider.enabled = false;
            }
        }
    }
}
