// Marks the pony's mouth, where sucked items are held.
using UnityEngine;

namespace Ponies.Appearance
{
    public class Mouth : MonoBehaviour
    {
    }
}
