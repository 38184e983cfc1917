/*
 * Moves the player to another location by loading its scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Managers
{
    public class LocationChangeManager : MonoBehaviour
    {
        public static LocationChangeManager Instance { get; private set; }

        /// <summary>
        /// Keeps the first instance across scene loads and destroys every later copy, so Instance
        /// always points at one surviving object.
        /// </summary>
        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        /// <summary>
        /// Loads the named scene in place of the current one; this manager survives the load
        /// because of DontDestroyOnLoad.
        /// </summary>
        public void BeginChangeLocation(string sceneName, bool animated)
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
