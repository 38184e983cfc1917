/*
 * Runs a repeating 1200-second day/night cycle whose clock lives in saved game data, so it carries
 * across sessions. Update advances and wraps the clock, and CheckTime switches state when the
 * clock crosses the day threshold; entering day calls ApplyDay and entering night ApplyNight.
 * The Apply methods either toggle a sky object and house windows or, with no sky assigned,
 * recolor the background of the main camera's FilteredCamera child. They enable color-correction
 * filters for night and disable them for day.
 */
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.Save.Data;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace Assets.Scripts.Managers
{
    public class DayNightManager : MonoBehaviour
    {
        public static DayNightManager Instance;
        public readonly float FullTime = 60 * 20;
        public readonly float DayPercent = 0.8f;
        private PPNGameData gameData;
        public float DayTime { get { return gameData.DayTime; } set { gameData.DayTime = value; } }
        /// <summary>
        /// Start sets it to the opposite of the saved day time's phase, so its first CheckTime
        /// applies the saved phase's visuals.
        /// </summary>
        private bool IsDay;

        public Color DayColor;
        public Color NightColor;

        public GameObject Sky;
        public GameObject HouseWindows;

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Destroy(gameObject);
            }
        }

        public void Start()
        {
            gameData = DataSaveManager.Instance.GetData<PPNGameData>();
            // Starts from the other phase, so CheckTime applies the saved one, night included.
            IsDay = DayTime >= FullTime * DayPercent;
            CheckTime();
        }

        public void CheckTime()
        {
            // The threshold is 1200 × 0.8 = 960 seconds; the flag changes only on a crossing, so
            // visuals aren't reapplied each frame.
            if (DayTime >= FullTime * DayPercent && IsDay)
            {
                IsDay = false;
                ApplyNight();
            }
            else if (DayTime < FullTime * DayPercent && !IsDay)
            {
                IsDay = true;
                ApplyDay();
            }
        }

        private void ApplyNight()
        {
            if (Sky != null)
            {
                Sky.SetActive(false);
                if (HouseWindows != null)
                {
                    HouseWindows.SetActive(true);
                }
            }
            else
            {
                var filteredCamera = Camera.main.transform.Find("FilteredCamera").GetComponent<Camera>();
                filteredCamera.backgroundColor = NightColor;
            }
            
            var chromaticFilters = Camera.main.GetComponentsInChildren<ColorCorrectionCurves>();
            foreach (var chromaticFilter in chromaticFilters)
            {
                chromaticFilter.enabled = true;
            }
        }

        private void ApplyDay()
        {
            if (Sky != null)
            {
                Sky.SetActive(true);
                if (HouseWindows != null)
                {
                    HouseWindows.SetActive(false);
                }
            }
            else
            {
                var filteredCamera = Camera.main.transform.Find("FilteredCamera").GetComponent<Camera>();
                filteredCamera.backgroundColor = DayColor;
            }
            
            var chromaticFilters = Camera.main.GetComponentsInChildren<ColorCorrectionCurves>();

            foreach (var chromaticFilter in chromaticFilters)
            {
                chromaticFilter.enabled = false;
            }
        }

        public void Update()
        {
            DayTime += Time.deltaTime;
            // Wraps to 0 once past 1200, so 1200.02 becomes 0 and the fraction beyond is dropped.
            if (DayTime > FullTime)
            {
                DayTime = 0;
            }

            CheckTime();
        }

    }
}
