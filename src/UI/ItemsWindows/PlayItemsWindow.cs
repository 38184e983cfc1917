/*
 * The play items window; SetAllType makes it list food, toys and potions together.
 */
using System.Collections.Generic;
using Assets.Scripts.Save.Data;

namespace Assets.Scripts.UI.ItemsWindows
{
    public class PlayItemsWindow : ItemsWindow
    {
        public static PlayItemsWindow Instance { get; private set; }

        /// <summary>
        /// Unlike FurnitureWindow, Awake leaves Types as serialized on the component, so SetAllType
        /// must run before OpenAsInventory to list all three kinds.
        /// </summary>
        public void Awake()
        {
            Instance = this;
        }

        public void SetAllType()
        {
            // Replaces the list rather than adding to it, so calling this again gives the same
            // result, and any earlier kinds such as Furniture are dropped.
            Types = new List<InventoryData.InventoryObjectTypes>
            {
                InventoryData.InventoryObjectTypes.Food,
                InventoryData.InventoryObjectTypes.Toy,
                InventoryData.InventoryObjectTypes.Potion
            };
        }
    }
}
