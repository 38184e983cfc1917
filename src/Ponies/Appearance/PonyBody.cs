// The pony's body parts the items aim at.
using UnityEngine;

namespace Ponies.Appearance
{
    public class PonyBody : MonoBehaviour
    {
        public Transform Head;
    }
}
