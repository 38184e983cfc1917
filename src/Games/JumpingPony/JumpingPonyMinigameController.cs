/*
 * Runs the tap-to-jump minigame. Start spawns the initial platforms into a queue at rising heights
 * and turns the player toward the first one. Each tap outside UI starts the game if needed,
 * dequeues the next platform and jumps the player to the tapped screen side at that platform's
 * height. A point is scored when that side matches the platform's side. The camera's upper limit
 * then follows the jump, and one new platform is spawned, so the queue always holds
 * PlatformInitialAmount entries.
 */
using Assets.Plugins.RichUnity.Cameras;
using Assets.Plugins.RichUnity.Spawners;
using Assets.Scripts.Utils;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Games.JumpingPony
{
    public class JumpingPonyMinigameController : TimeLimitedMinigameController
    {
        public ObjectPool PlatformPool;
        public int PlatformInitialAmount = 5;

        public int PlatformsAmountBeforeTimePickUp;
        /// <summary>
        /// Counts spawned platforms toward the next SpawnTimePickUp call.
        /// </summary>
        int currentPlatformsAmountBeforeTimePickUp = 0;

        public float BrokenPlatformSpawnChance;

        public JumpingPonyPlayer Player;
        public float PlatformPositionDeltaY;
        public float PlatformPositionX;
        public Vector2 PlayerPlatformPositionOffset;

        /// <summary>
        /// Starts at 0, so the first platform is placed at PlatformPositionDeltaY.
        /// </summary>
        float lastSpawnedPlatformPositionY;

        Queue<JumpingPonyPlatform> platformsToJump;

        public float PlayerJumpHeight;
        public float PlayerJumpTime;

        public FollowingSideCamera CameraScript;

        public override void Awake()
        {
            base.Awake();
        }

        public override void Start()
        {
            base.Start();

            platformsToJump = new Queue<JumpingPonyPlatform>(PlatformInitialAmount);
            for (int i = 0; i < PlatformInitialAmount; i++)
            {
                SpawnPlatform();
            }
            // The player faces right when the first platform lies to its right.
            Player.FacingRight = platformsToJump.Peek().transform.position.x > Player.transform.position.x;
        }

        public override bool DefeatHappened
        {
            get
            {
                return base.DefeatHappened;
            }
        }

        protected override void OnDefeatHappened()
        {
            base.OnDefeatHappened();
            Debug.Log("Defeat!!!");
        }

        protected override void Update()
        {
            base.Update();

            if (Input.GetMouseButtonDown(0) && !UserInterfaceUtils.PointerOverUIObject)
            {
                var tapPosition = Camera.main.ScreenToViewportPoint(Input.mousePosition);

                // Has no effect once the game is already in Play.
                BeginGame();

                var playerPosition = new Vector2();

                var platform = platformsToJump.Dequeue();
                // The right half of the viewport picks the right column.
                var platformRight = tapPosition.x > 0.5f;
                if (!platformRight)
                {
                    // For example, PlatformPositionX 2 and offset x 0.5 place the player at -2.5
                    // on the left or 2.5 on the right.
                    playerPosition.x = -PlatformPositionX - PlayerPlatformPositionOffset.x;
                }
                else
                {
                    playerPosition.x = PlatformPositionX + PlayerPlatformPositionOffset.x;
                }
                playerPosition.y = platform.transform.position.y + PlayerPlatformPositionOffset.y;
                // A jump to the wrong side still happens but earns no point.
                if (platformRight == platform.Right)
                {
                    Score.AddValue(1);
                }

                Player.JumpPerformer.Jump(playerPosition, PlayerJumpHeight, PlayerJumpTime, true);

                // Only the y of the camera's upper limit moves, to the landing height.
                var upperLimit = CameraScript.UpperPositionLimit;
                upperLimit.y = playerPosition.y;
                CameraScript.UpperPositionLimit = upperLimit;


                Player.FacingRight = platformRight;

                SpawnPlatform();
            }
        }

        public JumpingPonyPlatform SpawnPlatform()
        {
            bool right = UnityEngine.Random.value > 0.5f;
            var platform = PlatformPool.Spawn<JumpingPonyPlatform>();
            platform.GameController = this;
            platform.Right = right;
            // With PlatformPositionDeltaY 1.5, platforms go to y 1.5, 3, 4.5 and so on, each at
            // plus or minus PlatformPositionX.
            var platformPosition = new Vector3(right ? PlatformPositionX : -PlatformPositionX, lastSpawnedPlatformPositionY + PlatformPositionDeltaY, 0f);
            platform.transform.position = platformPosition;
            lastSpawnedPlatformPositionY = platformPosition.y;

            currentPlatformsAmountBeforeTimePickUp++;
            // With a value of 4, the 4th, 8th and 12th platforms get a time pick-up call, and the
            // counter restarts each time.
            if (currentPlatformsAmountBeforeTimePickUp == PlatformsAmountBeforeTimePickUp)
            {
                currentPlatformsAmountBeforeTimePickUp = 0;
                SpawnTimePickUp(platform);
            }

            platformsToJump.Enqueue(platform);
            return platform;
        }

        /// <summary>
        /// Only writes a log message.
        /// </summary>
        public void SpawnTimePickUp(JumpingPonyPlatform platform)
        {
            Debug.Log("TimeUp Spawned");
        }
    }
}
