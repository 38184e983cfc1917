// An item the pony drinks from its mouth (potions, milk bottle).
namespace Ponies
{
    public interface ISuckable
    {
        void StartSuck();
        void StopSuck();
    }
}
