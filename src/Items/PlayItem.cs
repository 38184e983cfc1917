/*
 * Ties a draggable play item to its save record and lets it be thrown in a bin. The record is
 * built lazily from the object's name and position, refreshed with the position every frame, and,
 * when assigned from saved data, moves the object there. Bin triggers remember the bin and show
 * its outline. Ending a drag over a bin plays its sound, removes the record through
 * PlayItemsManager and destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Dragging;
using Assets.Scripts.Save.Data;
using UnityEngine.SceneManagement;
using Assets.Plugins.RichUnity.Save.Data;
using Assets.Plugins.RichUnity.Audio;

namespace Assets.Scripts.Items
{
    public class PlayItem : MonoBehaviour
    {
        PlayItemsData.PlayItemData playItemData;
        Transform trashContainer;
        DraggableItem draggableItem;

        public PlayItemsData.PlayItemData Data
        {
            get
            {
                if (playItemData == null)
                {
                    playItemData = InstantiateData();
                }
                // A saved Y below -5 is replaced on read by a random height between -3.5 and 5.
                if (playItemData.Position.Y < -5)
                {
                    playItemData.Position.Y = Random.Range(-3.5f, 5f);
                }
                return playItemData;
            }
            set
            {
                playItemData = value;
                OnDataSet();
            }
        }

        /// <summary>
        /// Prefab name from the object name, e.g. "Ball(Clone)" gives "Ball"; PlayItemsManager
        /// matches saved names against prefab names.
        /// </summary>
        public string Name { get { return name.Split(' ', '(')[0]; } }

        protected virtual void Awake()
        {
            draggableItem = GetComponent<DraggableItem>();
            if (draggableItem != null)
            {
                draggableItem.OnDragEndEvent.AddListener(TryToTrash);
            }
        }

        public virtual void Update()
        {
            // Writes into the same record object the manager's list holds, so the saved position
            // follows the object without a separate save step.
            Data.Position = transform.position;
        }


        protected virtual PlayItemsData.PlayItemData InstantiateData()
        {
            PlayItemsData.PlayItemData playItemData = new PlayItemsData.PlayItemData();
            playItemData.Name = Name;
            playItemData.Position = transform.position;
            return playItemData;
        }

        protected virtual void OnDataSet()
        {
            transform.position = Data.Position;
        }

        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            if (IsColliderHasTrashTag(collider))
            {
                trashContainer = collider.transform;
                Transform outlineSprite = trashContainer.Find("ItemOutline");
                // The bin must have a child named ItemOutline, or Find returns null here.
                outlineSprite.gameObject.SetActive(true);
            }
        }

        protected virtual void OnTriggerExit2D(Collider2D collider)
        {
            if (IsColliderHasTrashTag(collider) && trashContainer != null)
            {
                Transform outlineSprite = trashContainer.Find("ItemOutline");
                outlineSprite.gameObject.SetActive(false);
                // Clearing this keeps TryToTrash from destroying an item dropped outside the bin.
                trashContainer = null;
            }
        }

        protected virtual bool IsColliderHasTrashTag(Collider2D collider)
        {
            return collider.CompareTag("TrashContainer");
        }

        /// <summary>
        /// Drag-end listener; does nothing unless the item is inside a bin trigger.
        /// </summary>
        void TryToTrash()
        {
            if (trashContainer != null)
            {
                SoundSource soundSource = trashContainer.GetComponentInChildren<SoundSource>();
                if (soundSource)
                {
                    soundSource.PlaySound();
                }
                PlayItemsManager.Instance.Remove(this);
                Destroy(gameObject);
            }
        }
    }
}
