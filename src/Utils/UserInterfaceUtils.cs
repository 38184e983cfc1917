/*
 * Tells whether the pointer is over a UI object, by an EventSystem raycast at the mouse position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Assets.Scripts.Utils
{
    public static class UserInterfaceUtils
    {
        public static bool PointerOverUIObject
        {
            get
            {
                var eventData = new PointerEventData(EventSystem.current);
                eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                var results = new List<RaycastResult>();
                EventSystem.current.RaycastAll(eventData, results);
                return results.Count > 0;
            }
        }
    }
}
