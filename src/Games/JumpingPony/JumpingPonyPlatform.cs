/*
 * A pooled platform in the jumping minigame that records which side it was spawned on and
 * deactivates itself once it leaves view below the camera.
 */
using Assets.Plugins.RichUnity.Spawners;
using Assets.Scripts.Coins;
using UnityEngine;

namespace Assets.Scripts.Games.JumpingPony
{
    public class JumpingPonyPlatform : ObjectPool.PoolableObject
    {
        public JumpingPonyMinigameController GameController { get; set; }

        public bool Right { get; set; }

        public enum PlatformTypes
        {
            Normal,
            Broken,
        }

        PlatformTypes platformType = PlatformTypes.Normal;
        SpriteRenderer renderer;

        public void Awake()
        {
            renderer = GetComponent<SpriteRenderer>();
        }

        public PlatformTypes PlatformType
        {
            get
            {
                return platformType;
            }
            set
            {
                platformType = value;
            }
        }

        public void OnPlayerLanded()
        {

        }

        public void Update()
        {
            if (GameController != null)
            {
                // Deactivates only while the game timer runs, no camera renders the platform and
                // it is below the main camera's y, so unseen platforms above stay active.
                if (GameController.GameTimer.TimerOn && !renderer.isVisible)
                {
                    var position = gameObject.transform.position;
                    if (position.y < Camera.main.transform.position.y)
                    {
                        gameObject.SetActive(false);
                    }
                }
            }
        }
    }
}
