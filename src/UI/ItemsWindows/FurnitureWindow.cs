/*
 * The furniture window, listing furniture.
 */
using System.Collections.Generic;
using Assets.Scripts.Save.Data;

namespace Assets.Scripts.UI.ItemsWindows
{
    public class FurnitureWindow : ItemsWindow
    {
        public static FurnitureWindow Instance { get; private set; }

        public void Awake()
        {
            Instance = this;
            // Set at Awake to Furniture only, so each later OpenAsInventory lists only furniture
            // entries.
            Types = new List<InventoryData.InventoryObjectTypes> { InventoryData.InventoryObjectTypes.Furniture };
        }
    }
}
