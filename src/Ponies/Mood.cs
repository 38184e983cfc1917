// How the pony feels; items set it while the pony uses them.
namespace Ponies
{
    public enum Mood
    {
        Bad,
        Normal,
        Good
    }
}
