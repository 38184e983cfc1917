/*
 * Persistent singleton with an Initialized flag and a helper that turns a number into a 1-based
 * block of 32 and a remainder for achievement names.
 */
using Steamworks;
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public class MySteamManager : MonoBehaviour
    {
        public static MySteamManager Instance { get; private set; }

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

        public bool Initialized { get; private set; }

        public void Start()
        {
            if (DesktopManager.Instance.DesktopModeOn)
            {
                Initialized = SteamAPI.Init();
            }
        }

        public void OpenAchievement()
        {
            if (Initialized)
            {
                SteamUserStats.SetAchievement(AchievementString);
                SteamUserStats.StoreStats();
            }
        }

        private string AchievementString
        {
            get
            {
                // Random.Range with ints excludes the upper bound, so 0–251 yields names from
                // NEW_ACHIEVEMENT_1_0 to NEW_ACHIEVEMENT_8_27.
                var number = Random.Range(0, 252);
                return "NEW_ACHIEVEMENT_" + ConvertNumberTo32String(number);
            }
        }

        public static string ConvertNumberTo32String(int number)
        {
            // Example: 37 gives 37 / 32 + 1 = 2 and 37 % 32 = 5, returning "2_5".
            var first = number / 32 + 1;
            var second = number % 32;
            return first + "_" + second;
        }

        private void OnDestroy()
        {
            // A destroyed duplicate returns here without clearing the registered Instance.
            if (Instance != this)
            {
                return;
            }

            Instance = null;

            if (!Initialized)
            {
                return;
            }
            SteamAPI.Shutdown();

           
        }
    }
}
