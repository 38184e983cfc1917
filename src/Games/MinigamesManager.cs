/*
 * Keeps one persistent list of minigame descriptors across scene loads and opens a minigame by its
 * index. It reopens the minigames menu when a later loaded scene has one, and any second instance
 * destroys itself.
 */
using Assets.Scripts.Coins;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Minigames;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Games
{
    [Serializable]
    public class MinigameDescriptor
    {
        public Sprite Icon;
        public string Title;
        public bool IsNew = false;
        public string SceneName;
    }

    public class MinigamesManager : MonoBehaviour
    {
        public List<MinigameDescriptor> Descriptors;

        public static MinigamesManager Instance { get; private set; }

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(this.gameObject);

                SceneManager.sceneLoaded += OnSceneLoaded;
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public bool OpenUIWhenBack;

        public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // The flag stays set through loads of scenes that have no menu UI and is cleared once
            // the menu opens.
            if (OpenMinigamesMenuUI.Instance != null && OpenUIWhenBack)
            {
                OpenMinigamesMenuUI.Instance.OpenMinigamesMenu();
                OpenUIWhenBack = false;
            }
        }

        public void OpenMinigame(int index)
        {
            OpenUIWhenBack = true;
            Assets.Scripts.Managers.LocationChangeManager.Instance.BeginChangeLocation(Descriptors[index].SceneName, true);
        }

        private void OnDestroy()
        {
            // Removing a handler that was never added, as on a destroyed duplicate, has no effect.
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }
    }
}
