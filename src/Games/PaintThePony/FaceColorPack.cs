/*
 * Holds the hair, eye and body colors and the horn flag applied to one painted face.
 */
using UnityEngine;

namespace Assets.Scripts.Games.PaintThePony
{
    public class FaceColorPack
    {
        public Color HairColor { get; set; }
        public Color EyesColor { get; set; }
        public Color BodyColor { get; set; }
        public bool HornEnabled { get; set; }
    }
}
