// Stands in for the RichUnity plugin's object pool.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Plugins.RichUnity.Spawners
{
    public class ObjectPool : MonoBehaviour
    {
        public PoolableObject Prefab;
        public readonly List<PoolableObject> Objects = new List<PoolableObject>();

        // Reuses an inactive pooled object, or instantiates the prefab under the pool.
        public T Spawn<T>() where T : PoolableObject
        {
            var pooled = Objects.FirstOrDefault(o => o && !o.gameObject.activeSelf);
            if (pooled == null)
            {
                pooled = Instantiate(Prefab, transform);
                Objects.Add(pooled);
            }
            pooled.gameObject.SetActive(true);
            return (T)pooled;
        }

        public class PoolableObject : MonoBehaviour
        {
        }
    }
}
