/*
 * Drives a particle effect's emission from one Lerp value. The rate is interpolated between
 * MinRate and MaxRate, a value near zero stops the effect, and the world rotation is pinned every
 * frame.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Effects
{
    [RequireComponent(typeof(ParticleSystem))]
    public class Stink : MonoBehaviour
    {
        private ParticleSystem effect;

        [SerializeField]
        private float lerp;

        public float Lerp
        {
            get
            {
                return lerp;
            }
            set
            {
                lerp = value;
                SetEffectRate();
            }
        }

        public float MinRate;
        public float MaxRate;

        #region methods

        public void Awake()
        {
            effect = GetComponent<ParticleSystem>();

            SetEffectRate();
        }

        public void OnEnable()
        {
            SetEffectRate();
        }

        private void SetEffectRate()
        {
            // A magnitude below 0.0001 counts as zero and stops the effect instead of emitting at
            // MinRate.
            if (Math.Abs(lerp) < 0.0001f)
            {
                effect.Stop();
            }
            else
            {
                var emission = effect.emission;
                var rate = new ParticleSystem.MinMaxCurve();
                // Mathf.Lerp clamps Lerp to 0..1; with MinRate 2, MaxRate 10 and Lerp 0.5 the rate
                // is 6 per second.
                rate.constantMax = Mathf.Lerp(MinRate, MaxRate, Lerp);
                emission.rateOverTime = rate;
                effect.Play();
            }
        }

        public void LateUpdate()
        {
            // Runs after the updates, so the emitter stays at x -90 whatever its parent's
            // rotation.
            var angles = transform.eulerAngles;
            angles.x = -90f;
            angles.y = 0f;
            angles.z = 0f;
            transform.eulerAngles = angles;
        }

        #endregion
    }
}
