/*
 * Saved data that outlives a game reset: coins and rubies, minigame records, the first launch
 * flag and the loot box and daily reward timestamps and notifications.
 */
using System;
using Assets.Plugins.RichUnity.Properties;

namespace Assets.Scripts.Save.Data
{
    [Serializable]
    public class StableData
    {
        public Property CoinValue = new Property();
        public Property RubyValue = new Property();
        public MinigamesData MinigamesData;
        public bool FirstLaunchOccured;
        public string LootBoxReceivedDateTime;
        public int LootBoxNotificationID;
        public int DailyRewardNotificationID;
        public float ExtraLootBoxTime;
    }
}
