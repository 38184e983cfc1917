/*
 * A piece of furniture that can be placed, and flipped when Flippable; it holds its own saved
 * record.
 */
using Assets.Scripts.Save.Data;
using UnityEngine;

namespace Assets.Scripts.Movables
{
    public class MovableObject : MonoBehaviour
    {
        public bool Flippable;
        public FurnitureData.FurniturePieceData FurniturePieceData { get; set; }

        public bool FlipX
        {
            get { return GetComponentInChildren<SpriteRenderer>().flipX; }
            set { GetComponentInChildren<SpriteRenderer>().flipX = value; }
        }
    }
}
