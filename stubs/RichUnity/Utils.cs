// Stands in for the RichUnity plugin's utils: scene-limited persistent objects and a smooth mover.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Plugins.RichUnity.Utils
{
    // Survives scene loads and is active only in the scenes named in SceneNames.
    public class ObjectSceneLimiter : MonoBehaviour
    {
        public List<string> SceneNames;

        public virtual void Awake()
        {
            DontDestroyOnLoad(gameObject);
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        public virtual void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            gameObject.SetActive(SceneNames.Contains(scene.name));
        }

        void OnDestroy()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }

    // Moves its transform to TargetPosition over SmoothTime seconds after each new target.
    public class SmoothMover : MonoBehaviour
    {
        public float SmoothTime = 0.3f;
        private Vector3 start, target;
        private float elapsed;
        private bool moving;

        public Vector3 TargetPosition
        {
            get { return moving ? target : transform.position; }
            set
            {
                start = transform.position;
                target = value;
                elapsed = 0;
                moving = true;
            }
        }

        void Update()
        {
            if (!moving) return;
            elapsed += Time.deltaTime;
            var t = SmoothTime > 0 ? elapsed / SmoothTime : 1;
            transform.position = Vector3.Lerp(start, target, t);
            moving = t < 1;
        }
    }
}
