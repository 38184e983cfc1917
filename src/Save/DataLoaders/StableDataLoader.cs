/*
 * Loads and saves StableData.
 */
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.Save.Data;

namespace Assets.Scripts.Save.DataLoaders
{
    /// <summary>
    /// All loading and saving comes from DataLoader, typed here for StableData.
    /// </summary>
    public class StableDataLoader : DataLoader<StableData>
    {
    }
}
