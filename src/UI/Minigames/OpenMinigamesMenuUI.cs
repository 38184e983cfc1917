/*
 * The home screen's minigames menu: opening it shows the menu window, whose buttons open a
 * minigame by its index.
 */
using Games;
using UnityEngine;

namespace Assets.Scripts.UI.Minigames
{
    public class OpenMinigamesMenuUI : MonoBehaviour
    {
        public static OpenMinigamesMenuUI Instance { get; private set; }
        public GameObject MenuWindow;

        public void Awake()
        {
            Instance = this;
        }

        public void OpenMinigamesMenu()
        {
            MenuWindow.SetActive(true);
        }

        public void OpenMinigame(int index)
        {
            MenuWindow.SetActive(false);
            MinigamesManager.Instance.OpenMinigame(index);
        }
    }
}
