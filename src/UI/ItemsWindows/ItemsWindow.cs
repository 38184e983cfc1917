/*
 * A window that lists the inventory entries of the kinds it shows.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Managers;
using Assets.Scripts.Save.Data;
using UnityEngine;

namespace Assets.Scripts.UI.ItemsWindows
{
    public abstract class ItemsWindow : MonoBehaviour
    {
        public List<InventoryData.InventoryObjectTypes> Types;
        public List<string> Entries { get; private set; }

        public void OpenAsInventory()
        {
            gameObject.SetActive(true);
            // Rebuilt on every open: each entry whose Type is in Types becomes a string such as
            // "Bed x2" for the key Bed with Count 2; Types must be set first, or Contains is
            // called on null.
            Entries = Inventory.Instance.InventoryData.ObjectsDict
                .Where(entry => Types.Contains(entry.Value.Type))
                .Select(entry => entry.Key + " x" + entry.Value.Count).ToList();
        }
    }
}
