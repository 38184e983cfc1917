/*
 * Marks an item prefab as food, with the satiety it gives, or as a toy.
 */
using Assets.Scripts.Save.Data;

namespace Assets.Scripts.Items
{
    public class FoodDescription : ItemDescription
    {
        public int Value;

        public override InventoryData.InventoryObjectTypes Type
        {
            get { return InventoryData.InventoryObjectTypes.Food; }
        }
    }

    public class ToyDescription : ItemDescription
    {
        public override InventoryData.InventoryObjectTypes Type
        {
            get { return InventoryData.InventoryObjectTypes.Toy; }
        }
    }
}
