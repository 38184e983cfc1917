/*
 * Something the shop sells, at Price, when BuyingAllowed.
 */
using UnityEngine;

namespace Assets.Scripts.Coins
{
    public abstract class BuyableObject : MonoBehaviour
    {
        public int Price;
        public bool BuyingAllowed = true;
    }
}
