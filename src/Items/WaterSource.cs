/*
 * Runs water from its particle system while WaterOn.
 */
using UnityEngine;

namespace Assets.Scripts.Items
{
    /// <summary>
    /// RequireComponent makes sure both GetComponent calls below find a ParticleSystem.
    /// </summary>
    [RequireComponent(typeof(ParticleSystem))]
    public class WaterSource : MonoBehaviour
    {
        /// <summary>
        /// Follows the last StartWater or EndWater call; it starts false and is never read back
        /// from the particle system.
        /// </summary>
        public bool WaterOn { get; private set; }

        public void StartWater()
        {
            WaterOn = true;
            GetComponent<ParticleSystem>().Play();
        }

        public void EndWater()
        {
            WaterOn = false;
            GetComponent<ParticleSystem>().Stop();
        }
    }
}
