/*
 * A button that stands in the room rather than on the UI; a click on it raises OnClickEvent.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Items
{
    public class InWorldButton : MonoBehaviour
    {
        public UnityEvent OnClickEvent = new UnityEvent();

        private void OnMouseDown()
        {
            OnClickEvent.Invoke();
        }
    }
}
