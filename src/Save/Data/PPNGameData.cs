/*
 * Saved state of the home: furniture and play items per room, the inventory and the time of day.
 */
using System;

namespace Assets.Scripts.Save.Data
{
    [Serializable]
    public class PPNGameData
    {
        public FurnitureData FurnitureData = new FurnitureData();
        public PlayItemsData PlayItemsData = new PlayItemsData();
        public InventoryData InventoryData = new InventoryData();
        public float DayTime;
    }
}
