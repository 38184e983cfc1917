// Gives the ponies of the scene.
using System.Collections.Generic;
using UnityEngine;

namespace Ponies
{
    public class PoniesManager : MonoBehaviour
    {
        public static PoniesManager Instance { get; private set; }

        public List<Pony> Ponies
        {
            // Searches the scene on every read and returns a new list, so callers can change the
            // list without affecting anyone else.
            get { return new List<Pony>(FindObjectsOfType<Pony>()); }
        }

        private void Awake()
        {
            Instance = this;
        }
    }
}
