/*
 * Holds what the player is doing now, set by dragging and zooming and read by the others.
 */
using UnityEngine;

namespace Assets.Scripts.Managers
{
    public class GameStateManager : MonoBehaviour
    {
        public enum States
        {
            Play,
            DragItem,
            DragPony,
            MoveEdit,
            DistanceZoom
        }

        public static GameStateManager Instance { get; private set; }
        public States State { get; set; }

        public void Awake()
        {
            Instance = this;
        }
    }
}
