/*
 * Persistent singleton holding the desktop-mode flag, reset to false whenever an instance awakes,
 * plus a shared canvas extra scale of 1.5.
 */
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public class DesktopManager : MonoBehaviour
    {
        public static DesktopManager Instance;
        public static float CanvasExtraScale = 1.5f;

        public bool DesktopModeOn;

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

            DesktopModeOn = false;
        }
    }
}
