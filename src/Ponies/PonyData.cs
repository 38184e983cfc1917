// The pony's state and needs, kept as RichUnity properties.
using System;
using Assets.Plugins.RichUnity.Properties;

namespace Ponies
{
    [Serializable]
    public class PonyData
    {
        /// <summary>
        /// Normal is the enum's default value, so a fresh PonyData starts as Normal; Pony.Update
        /// moves Idle back to Normal whenever the pony can fly.
        /// </summary>
        public enum PonyState
        {
            Normal,
            Idle,
            Death
        }

        public PonyState state;
        public Property Health;
        public Property Hygiene;
        public Property Fun;
        public Property Rest;
        public Property Satiety;
        public Property Toilet;
    }
}
