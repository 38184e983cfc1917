/*
 * Holds the player's coins and rubies, kept in StableData so they survive a restart.
 */
using Assets.Plugins.RichUnity.Properties;
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.Save.Data;
using UnityEngine;

namespace Assets.Scripts.Coins
{
    public class MasterOfCoin : MonoBehaviour
    {
        public static MasterOfCoin Instance { get; private set; }

        public Property CoinValue { get { return DataSaveManager.Instance.GetData<StableData>().CoinValue; } }
        public Property RubyValue { get { return DataSaveManager.Instance.GetData<StableData>().RubyValue; } }

        public void Awake()
        {
            Instance = this;
        }
    }
}
