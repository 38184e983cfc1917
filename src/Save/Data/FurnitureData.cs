/*
 * The furniture placed in each room, keyed by scene name.
 */
using System;
using System.Collections.Generic;
using Assets.Plugins.RichUnity.Save.Data;

namespace Assets.Scripts.Save.Data
{
    [Serializable]
    public class FurnitureData
    {
        /// <summary>
        /// Keyed by scene name; each list holds the pieces placed in that room, with the name,
        /// position and flip state of each one.
        /// </summary>
        public Dictionary<string, List<FurniturePieceData>> FurniturePiecesDict = new Dictionary<string, List<FurniturePieceData>>();

        [Serializable]
        public class FurniturePieceData
        {
            public string Name;
            public SerializableVector3 Position;
            public bool Flippable;
            public bool FlipX;
        }
    }
}
