/*
 * Keeps one persistent manager that saves and restores the play items of each scene. Awake loads
 * the item prefabs and destroys later copies. On each scene load, Init clears the last room's
 * items, then either rebuilds the room's saved items under this manager or gives the room an empty
 * list. AddPlayItem and Remove then edit that list. Restored items share their record objects
 * with it, so their position updates land straight in the save data.
 */
using System.Collections.Generic;
using Assets.Plugins.RichUnity.Save;
using Assets.Plugins.RichUnity.Utils;
using Assets.Scripts.Movables;
using Assets.Scripts.Save.Data;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Items
{
    public class PlayItemsManager : ObjectSceneLimiter
    {
        public static PlayItemsManager Instance;
        public List<ItemDescription> ItemDescriptions;
        PlayItemsData playItemsData;
        /// <summary>
        /// Each access builds a new filtered list from ItemDescriptions.
        /// </summary>
        public List<ItemDescription> FoodDescriptions { get { return ItemDescriptions.FindAll((item) => { return item.Type == InventoryData.InventoryObjectTypes.Food; }); } }
        public List<ItemDescription> ToyDescriptions { get { return ItemDescriptions.FindAll((item) => { return item.Type == InventoryData.InventoryObjectTypes.Toy; }); } }
        public List<ItemDescription> PotionDescriptions { get { return ItemDescriptions.FindAll((item) => { return item.Type == InventoryData.InventoryObjectTypes.Potion; }); } }

        public void Remove(PlayItem obj)
        {
            // Removes the item's record by reference; a record not in the list leaves it
            // unchanged.
            playItemsData.PlayItemsDict[SceneManager.GetActiveScene().name].Remove(obj.Data);
        }

        public override void Awake()
        {
            if (Instance == null)
            {
                base.Awake();
                Instance = this;

                ItemDescription[] itemPrefabs = Resources.LoadAll<ItemDescription>("Prefabs/Items/PlayItems");
                ItemDescriptions = new List<ItemDescription>(itemPrefabs.Length);
                foreach (var item in itemPrefabs)
                    ItemDescriptions.Add(item);

                transform.position = Vector3.zero;
            }
            else if (Instance != this)
            {
                // A later copy does not hand over its children; they are destroyed with it.
                Destroy(gameObject);
            }

            DontDestroyOnLoad(gameObject);
        }

        public override void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            base.OnSceneLoaded(scene, mode);
            Init();
        }

        public void AddPlayItem(PlayItem playItem)
        {
            // Needs Init to have run with save data, which guarantees a list for the active scene.
            playItemsData.PlayItemsDict[SceneManager.GetActiveScene().name].Add(playItem.Data);
        }

        void Init()
        {
            PPNGameData ppnGameData = DataSaveManager.Instance.GetData<PPNGameData>();
            if (ppnGameData != null)
            {
                playItemsData = ppnGameData.PlayItemsData;

                string roomName = SceneManager.GetActiveScene().name;
                PlayItem[] currentPieces = GetComponentsInChildren<PlayItem>();

                // The play items that are children now belong to the room left behind; Destroy
                // takes effect at frame end.
                foreach (var item in currentPieces)
                {
                    Destroy(item.gameObject);
                }

                if (playItemsData.PlayItemsDict.ContainsKey(roomName))
                {
                    List<PlayItemsData.PlayItemData> playItemDatas = playItemsData.PlayItemsDict[roomName];
                    foreach (var playItemData in playItemDatas)
                    {
                        // Find returns null when no prefab carries the saved name; that record is
                        // skipped and kept.
                        ItemDescription prefab = ItemDescriptions.Find((piece) =>
                        {
                            return piece.name.Equals(playItemData.Name);
                        });
                        if (prefab == null)
                            continue;
                        ItemDescription itemDescription = Instantiate(prefab, transform);

                        PlayItem playItem = itemDescription.GetComponentInChildren<PlayItem>();
                        // Setting Data runs OnDataSet, which moves the new object to the saved
                        // position.
                        playItem.Data = playItemData;
                    }
                }
                else
                {
                    // An empty list lets AddPlayItem and Remove work in a room visited for the
                    // first time.
                    playItemsData.PlayItemsDict.Add(roomName, new List<PlayItemsData.PlayItemData>());
                }
            }
        }
    }
}
