/*
 * When the base Potion applies its effect, passes the pony's Rest value and 10 to SetProperty.
 */
using Assets.Plugins.RichUnity.Audio;
using Assets.Plugins.RichUnity.Timers;
using Ponies;
using Ponies.Appearance;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Items.Potions
{
    public class RestPotion : Potion
    {
        public override void PotionEffect()
        {
            pony.SetProperty(pony.ponyData.Rest, 10);
        }
    }
}
