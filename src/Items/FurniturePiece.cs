/*
 * Describes buyable item prefabs by inventory category; FurniturePiece marks a prefab as furniture
 * and stores where it may be placed.
 */
using UnityEngine;
using System;
using Assets.Scripts.Save.Data;
using UnityEngine.SceneManagement;
using Assets.Scripts.Movables;
using Assets.Scripts.UI;
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.Coins;

namespace Assets.Scripts.Items
{
    [Serializable]
    public class FurniturePiece : ItemDescription
    {
        public FurnitureManager.FurniturePlaces Place;
        public override InventoryData.InventoryObjectTypes Type
        {
            get
            {
                return InventoryData.InventoryObjectTypes.Furniture;
            }
        }
    }

    /// <summary>
    /// Base for every item prefab; the managers filter their catalogues by the category each
    /// subclass reports through Type.
    /// </summary>
    [Serializable]
    public abstract class ItemDescription : BuyableObject
    {
        public abstract InventoryData.InventoryObjectTypes Type { get; }
    }
}
