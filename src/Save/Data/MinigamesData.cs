/*
 * Each minigame's record, keyed by the minigame's title.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Save.Data
{
    [Serializable]
    public class MinigamesData
    {
        public Dictionary<string, MinigameData> MinigamesDict = new Dictionary<string, MinigameData>();

        [Serializable]
        public class MinigameData
        {
            public int HighScore;
        }
    }
}
