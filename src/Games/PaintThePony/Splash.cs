/*
 * A pooled paint splash shown where a face was clicked, in the face's new body color.
 */
using Assets.Plugins.RichUnity.Spawners;
using UnityEngine;

namespace Games.PaintThePony
{
    public class Splash : ObjectPool.PoolableObject
    {
        public void SetColor(Color color)
        {
            GetComponent<SpriteRenderer>().color = color;
        }
    }
}
