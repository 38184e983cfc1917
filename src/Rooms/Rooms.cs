/*
 * The house's layout: how many rooms lie left and right of the middle one, and the width of a
 * room's back wall.
 */
using UnityEngine;

namespace Assets.Scripts.Rooms
{
    public class Rooms : MonoBehaviour
    {
        public int LeftRoomsNumber;
        public int RightRoomsNumber;
        public float BackWallWidth;
    }
}
