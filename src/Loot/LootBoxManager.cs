/*
 * Keeps a persistent three-hour countdown for the loot box, anchored to network time. On init it
 * measures the seconds since the saved received timestamp against network time, and Update then
 * adds frame time. ExtraLootBoxTime, stored in save data, is added on top. Opening the box rebases
 * the timestamp, zeroes both counters and schedules a device notification for the next box.
 * Resuming the app re-syncs from network time.
 */
using System;
using System.Globalization;
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.DailyGift;
using Assets.Scripts.Loot.LootBoxes;
using Assets.Scripts.Save.Data;
using Assets.SimpleAndroidNotifications;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Loot
{
    public class LootBoxManager : MonoBehaviour
    {
        public static LootBoxManager Instance { get; private set; }
        /// <summary>
        /// 60 * 60 * 3 = 10800 seconds.
        /// </summary>
        public readonly float LootBoxFullTime = 60 * 60 * 3;
        private float lootBoxTime;
        private StableData stableData;

        /// <summary>
        /// Example: lootBoxTime 10000 plus an extra 900 gives 10900, which already reaches
        /// LootBoxFullTime.
        /// </summary>
        public float RealLootBoxTime => lootBoxTime + ExtraLootBoxTime;

        public bool Initialized { get; private set; }

        public int NotificationID { get { return stableData.LootBoxNotificationID; } set { stableData.LootBoxNotificationID = value; } }
        public float ExtraLootBoxTime { get { return stableData.ExtraLootBoxTime; } set { stableData.ExtraLootBoxTime = value; } }

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }

            DontDestroyOnLoad(gameObject);
        }

        public void SetUpNotification()
        {
            // Any pending box notification is cancelled first so only one stays scheduled; it
            // fires after LootBoxRemainingTime seconds.
            CancelNotification();
            NotificationID = NotificationManager.SendWithAppIcon(
                TimeSpan.FromSeconds(LootBoxRemainingTime),
                LanguageManager.Instance.GetTextValue("LootBox.NotificationTitle"),
                LanguageManager.Instance.GetTextValue("LootBox.Notification"),
                new Color(1, 113f / 255, 181f / 255), NotificationIcon.Message);
        }

        public void CancelNotification()
        {
            // Leaves the notification alone when its stored ID equals the daily-reward
            // notification's ID.
            if (NotificationID != stableData.DailyRewardNotificationID)
            {
                NotificationManager.Cancel(NotificationID);
            }
        }

        public void Start()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
            // Handles the current scene directly, since it was loaded before this subscription.
            OnSceneLoaded(SceneManager.GetActiveScene(), LoadSceneMode.Single);
        }

        public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (this == Instance && !Initialized)
            {
                TryToInit();
            }
        }

        private void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        public void TryToInit()
        {
            // Without a reachable network it stays uninitialized, and a later scene load or app
            // resume tries again.
            if (!Initialized && NetworkDateTime.NetworkReachable)
            {
                if (stableData == null)
                {
                    stableData = DataSaveManager.Instance.GetData<StableData>();
                }

                try
                {
                    DateTime currentDateTime = NetworkDateTime.GetNistDateTime();

                    // No saved timestamp is treated as a first run: the stored time is set a full
                    // period back, so lootBoxTime is 10800 and the box is ready at once.
                    if (stableData.LootBoxReceivedDateTime == null)
                    {
                        lootBoxTime = LootBoxFullTime;
                        stableData.LootBoxReceivedDateTime = currentDateTime.AddSeconds(-lootBoxTime).ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        DateTime receivedDateTime = DateTime.Parse(stableData.LootBoxReceivedDateTime, CultureInfo.InvariantCulture);

                        Debug.Log("Received Current Time: " + currentDateTime);
                        Debug.Log("Received Init Time: " + receivedDateTime);
                        // Seconds since the box was last opened; a saved time two hours back gives
                        // 7200.
                        lootBoxTime = (float)(currentDateTime - receivedDateTime).TotalSeconds;
                    }

                    Debug.Log("Loaded Loot Box Time: " + RealLootBoxTime);
                    // Reached only if fetching and parsing succeeded; an exception leaves
                    // Initialized false and is logged.
                    Initialized = true;
                }
                catch (Exception e)
                {
                    Debug.Log(e);
                }
            }
        }

        public void Update()
        {
            if (Initialized)
            {
                lootBoxTime += Time.deltaTime;
                // Checked every frame once the countdown is complete.
                if (RealLootBoxTime >= LootBoxFullTime)
                {
                    CancelNotification();
                }
            }
        }

        public Loot OpenLootBox(LootBox lootBox)
        {
            var loot = lootBox.Open();

            // Must run before lootBoxTime is zeroed, because the fallback in SaveReceivedTimeDate
            // advances the old timestamp by lootBoxTime.
            SaveReceivedTimeDate();

            lootBoxTime = 0f;
            ExtraLootBoxTime = 0;

            // With both counters at zero, the notification is scheduled LootBoxFullTime seconds
            // out.
            SetUpNotification();

            return loot;
        }

        public bool LootBoxCanBeOpened
        {
            get
            {
                return Initialized && NetworkDateTime.NetworkReachable && RealLootBoxTime >= LootBoxFullTime;
            }
        }

        /// <summary>
        /// Same test as LootBoxCanBeOpened but without requiring the network now.
        /// </summary>
        public bool LootBoxCanBeOpenedNoNetwork
        {
            get
            {
                return Initialized && RealLootBoxTime >= LootBoxFullTime;
            }
        }

        public float LootBoxRemainingTime { get { return LootBoxFullTime - RealLootBoxTime; } }

        public string LootBoxRemainingTimeHHMMSS
        {
            get
            {
                // Adding 1 rounds partial seconds up: 3661.4 remaining becomes 3662, shown as
                // 01:01:02.
                int seconds = (int) LootBoxRemainingTime + 1;
                int hh = seconds / 3600;
                int mm = (seconds % 3600) / 60;
                int ss = seconds % 60;
                return string.Format("{0:00}:{1:00}:{2:00}", hh, mm, ss);
            }
        }

        public void SaveReceivedTimeDate()
        {
            try
            {
                DateTime currentDateTime = NetworkDateTime.GetNistDateTime();
                Debug.Log("Received Date Time: " + currentDateTime);
                stableData.LootBoxReceivedDateTime = currentDateTime.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // When network time fails, the previous timestamp T is advanced by the whole
                // seconds counted since it; for example, 10850.2 gives T + 10851 seconds.
                DateTime oldDateTime = DateTime.Parse(stableData.LootBoxReceivedDateTime, CultureInfo.InvariantCulture);
                DateTime newDateTime = oldDateTime.AddSeconds(Mathf.CeilToInt(lootBoxTime));
                Debug.Log("LootBoxTime: " + lootBoxTime);
                stableData.LootBoxReceivedDateTime = newDateTime.ToString(CultureInfo.InvariantCulture);
                Debug.Log("Received Old Time: " + oldDateTime);
                Debug.Log("Received New Time: " + newDateTime);
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // On return to the foreground, the countdown is rebuilt from network time so time
            // spent suspended is counted.
            if (!pauseStatus)
            {
                Initialized = false;
                TryToInit();
            }
        }
    }
}
