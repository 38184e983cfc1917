/*
 * Keeps counts of owned items in the saved InventoryData dictionary, keyed by name, and opens the
 * matching inventory window. An add creates an entry with count 1 or increments an existing one,
 * then returns the new count. A removal decrements the count and drops the entry at its last copy.
 * Each add made while a lerper is assigned queues a +1 popup, which Update plays one at a time.
 */
using Assets.Plugins.RichUnity.Lerps;
using Assets.Plugins.RichUnity.Save;
using Assets.Scripts.Items;
using Assets.Scripts.Save.Data;
using Assets.Scripts.UI;
using Assets.Scripts.UI.ItemsWindows;
using System.Collections.Generic;
using static Assets.Scripts.Save.Data.FurnitureData;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Managers
{
    public class Inventory : MonoBehaviour
    {
        public static Inventory Instance;
        public InventoryData InventoryData { get; private set; }

        public Button OpenInventoryButton;
        public Lerper ValueChangedLerper;
        public Text ValueChangedLabel;

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }
        }

        public void Start()
        {
            var data = DataSaveManager.Instance.GetData<PPNGameData>();
            // InventoryData stays unset when no game data is loaded.
            if (data != null)
            {
                InventoryData = data.InventoryData;
            }

            if (OpenInventoryButton)
            {
                OpenInventoryButton.onClick.AddListener(OnOpenInventoryButtonClick);
            }
        }

        public void OnOpenInventoryButtonClick()
        {
            var state = GameStateManager.Instance.State;

            // Does nothing without a furniture window; in MoveEdit state it shows furniture,
            // otherwise the play-items window after SetAllType.
            if (FurnitureWindow.Instance != null)
            {
                if (state == GameStateManager.States.MoveEdit)
                {
                    FurnitureWindow.Instance.OpenAsInventory();   
                }
                else{
                    PlayItemsWindow.Instance.SetAllType();
                    PlayItemsWindow.Instance.OpenAsInventory();
                }
            }
            
        }

        public int AddFurnitureByData(FurniturePieceData furniturePiece)
        {
            // Furniture is keyed by its data Name and typed as Furniture.
            return AddObject(furniturePiece.Name, InventoryData.InventoryObjectTypes.Furniture);
        }

        public void RemoveFurnitureByData(FurniturePieceData furniturePiece)
        {
            RemoveObject(furniturePiece.Name);
        }

        public void RemoveObject(string name)
        {
            var dict = InventoryData.ObjectsDict;

            // Unknown names are ignored, and a count of 1 removes the entry rather than leaving 0.
            if (dict.ContainsKey(name))
            {
                var invObjData = dict[name];
                if (invObjData.Count > 1)
                {
                    invObjData.Count--;
                }
                else
                {
                    dict.Remove(name);
                }
            }
        }

        public int AddPlayItem(PlayItem playItem)
        {
            return AddObject(playItem.Name,
                playItem.GetComponent<ItemDescription>().Type);
        }

        public int AddObject(ItemDescription itemDescription)
        {
            // Keyed by the object's name, while AddPlayItem uses the PlayItem's Name property.
            return AddObject(itemDescription.name, itemDescription.Type);
        }

        public int AddObject(string name, InventoryData.InventoryObjectTypes type)
        {
            var dict = InventoryData.ObjectsDict;

            // The result is the count after adding: a first add returns 1, a third copy returns 3.
            int count = 1;

            if (dict.ContainsKey(name))
            {
                var invObjData = dict[name];
                invObjData.Count++;
                count = invObjData.Count;
                Debug.Log(name);
            }
            else
            {
                var invObjData = new InventoryData.InventoryObjectData()
                {
                    Count = 1,
                    Type = type
                };

                dict.Add(name, invObjData);
            }

            if (ValueChangedLerper != null)
            {
                ShowPlusOne();
            }

            return count;
        }

        /// <summary>
        /// Popups still waiting to play.
        /// </summary>
        int pendingPlusOnes;

        public void ShowPlusOne()
        {
            pendingPlusOnes++;
        }

        public void Update()
        {
            // Plays one queued increase each time the label is inactive, so three quick adds show
            // three popups in turn.
            if (pendingPlusOnes>0 && ValueChangedLabel != null && !ValueChangedLabel.gameObject.activeSelf)
            {
                pendingPlusOnes--;
                ValueChangedLerper.Increase();
            }
        }
    }
}
