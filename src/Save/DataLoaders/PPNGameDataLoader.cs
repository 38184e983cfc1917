/*
 * Loads and saves PPNGameData.
 */
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.Save.Data;

namespace Assets.Scripts.Save.DataLoaders
{
    /// <summary>
    /// All loading and saving comes from DataLoader, typed here for PPNGameData.
    /// </summary>
    public class PPNGameDataLoader : DataLoader<PPNGameData>
    {
    }
}
