/*
 * A kind of loot box; opening it draws its loot.
 */
namespace Assets.Scripts.Loot.LootBoxes
{
    public abstract class LootBox
    {
        public abstract Loot Open();
    }
}
