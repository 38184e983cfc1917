/*
 * The one pointer that holds what is being dragged and follows the mouse while it does.
 */
using Assets.Scripts.Dragging;
using UnityEngine;

namespace Ponies
{
    public class GrabPointer : MonoBehaviour
    {
        public static GrabPointer Instance { get; private set; }
        public DraggableObject DraggableObject { get; private set; }
        /// <summary>
        /// Records whether the held object is a pony; End leaves it unchanged, so it only means
        /// something while DraggableObject is non-null.
        /// </summary>
        public bool HoldsPony { get; private set; }

        public void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Called when a drag starts; from then on, Update moves this pointer to the mouse every
        /// frame until End clears the object.
        /// </summary>
        public void Begin(DraggableObject draggableObject, bool pony)
        {
            DraggableObject = draggableObject;
            HoldsPony = pony;
        }

        public void End()
        {
            DraggableObject = null;
        }

        public void Update()
        {
            if (DraggableObject != null)
            {
                // ScreenToWorldPoint maps the mouse into world space; the pointer keeps its own z,
                // so only x and y follow the mouse.
                var position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                transform.position = new Vector3(position.x, position.y, transform.position.z);
            }
        }
    }
}
