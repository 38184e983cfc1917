/*
 * The play items lying in each room, keyed by scene name.
 */
using System;
using System.Collections.Generic;
using Assets.Plugins.RichUnity.Save.Data;

namespace Assets.Scripts.Save.Data
{
    [Serializable]
    public class PlayItemsData
    {
        public Dictionary<string, List<PlayItemData>> PlayItemsDict = new Dictionary<string, List<PlayItemData>>();

        [Serializable]
        public class PlayItemData
        {
            public string Name;
            public SerializableVector3 Position;
        }
    }
}
