/*
 * Opens a loot box and returns either a coin payout or one buyable shop item. Coins come first as
 * a chance. Otherwise it gathers furniture and play-item descriptions, keeps the buyable ones and
 * groups them by price. It picks a price group with the shared logarithmic-interval helper, then
 * returns a random item from that group with the item's sprite.
 */
using System.Linq;
using Assets.Scripts.Items;
using Assets.Scripts.Utils;
using UnityEngine;

namespace Assets.Scripts.Loot.LootBoxes
{
    public class WinterLootBox : LootBox
    {
        private const float CoinDropFromLootBoxChance = 0.3f;

        public override Loot Open()
        {
            // Random.value lies in [0, 1], so a value at or below 0.3 is roughly a 30% chance.
            if (Random.value <= CoinDropFromLootBoxChance)
            {
                return new Loot
                {
                    Amount = IEnumerableExtentions.WithStep(100, 40, 10).ToList()
                        .ElementInDescendingIntervalByLogarithmicScale()
                };
            }

            var items = FurnitureManager.Instance.FurniturePieces.Cast<ItemDescription>().Concat(PlayItemsManager.Instance.ItemDescriptions);

            var lootItem = items
                .Where(item => item.BuyingAllowed)
                .GroupBy(item => item.Price)
                .OrderBy(group => group.Key)
                .ElementInDescendingIntervalByLogarithmicScale()
                .RandomElement();

            return new Loot
            {
                Item = lootItem,
                Sprite = lootItem.GetComponentInChildren<SpriteRenderer>().sprite
            };
        }
    }
}
