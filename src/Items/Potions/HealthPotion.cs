/*
 * When the base Potion applies its effect, sets the pony's Health to Pony.MaxValue.
 */
using Assets.Plugins.RichUnity.Audio;
using Assets.Plugins.RichUnity.Timers;
using Ponies;
using Ponies.Appearance;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Items.Potions
{
    public class HealthPotion : Potion
    {
        public override void PotionEffect()
        {
            pony.SetProperty(pony.ponyData.Health, Pony.MaxValue);
        }
    }
}
