/*
 * Marks an item prefab as a potion, so PlayItemsManager.PotionDescriptions includes it when
 * filtering the catalogue by Type; it adds nothing else.
 */
using System;
using Assets.Scripts.Coins;
using Assets.Scripts.Save.Data;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Items.Potions
{
    [Serializable]
    public class PotionDescription : ItemDescription
    {
        public override InventoryData.InventoryObjectTypes Type
        {
            get
            {
                return InventoryData.InventoryObjectTypes.Potion;
            }
        }
    }
}
