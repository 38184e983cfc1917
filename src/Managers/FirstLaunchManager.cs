/*
 * On a first launch not yet recorded in saved data, adds StartRubyValue rubies and records the
 * launch, so later starts add nothing.
 */
using UnityEngine;
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.Save.Data;
using Assets.Scripts.Coins;

namespace Managers
{
    public class FirstLaunchManager : MonoBehaviour
    {
        public int StartRubyValue;

        public void Start()
        {
            var stableData = DataSaveManager.Instance.GetData<StableData>();
            if (!stableData.FirstLaunchOccured)
            {
                MasterOfCoin.Instance.RubyValue.AddValue(StartRubyValue);
                stableData.FirstLaunchOccured = true;
            }
        }
    }
}
