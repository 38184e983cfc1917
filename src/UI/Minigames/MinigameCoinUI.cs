/*
 * The coin counter of a minigame; its lerper plays when the earned coins are paid out.
 */
using Assets.Plugins.RichUnity.Lerps;
using UnityEngine;

namespace Assets.Scripts.UI.Minigames
{
    public class MinigameCoinUI : MonoBehaviour
    {
        public static MinigameCoinUI Instance { get; private set; }
        public Lerper Lerper;

        public void Awake()
        {
            Instance = this;
        }
    }
}
