/*
 * What a loot box gives: an amount of coins, or an item with its sprite.
 */
using Assets.Scripts.Items;
using UnityEngine;

namespace Assets.Scripts.Loot
{
    public class Loot
    {
        public int Amount;
        public ItemDescription Item;
        public Sprite Sprite;
    }
}
