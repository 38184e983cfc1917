/*
 * The owned objects, keyed by name, with their count and kind.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Save.Data
{
    [Serializable]
    public class InventoryData
    {
        /// <summary>
        /// Type decides which window lists an entry: Furniture goes to FurnitureWindow, and Food,
        /// Toy and Potion go to PlayItemsWindow after SetAllType.
        /// </summary>
        public enum InventoryObjectTypes
        {
            Food,
            Toy,
            Potion,
            Furniture
        }

        /// <summary>
        /// Keyed by object name, so each name has at most one entry; ItemsWindow shows each entry
        /// as its key followed by its Count.
        /// </summary>
        public Dictionary<string, InventoryObjectData> ObjectsDict = new Dictionary<string, InventoryObjectData>();

        [Serializable]
        public class InventoryObjectData
        {
            public int Count;
            public InventoryObjectTypes Type;
        }
    }
}
