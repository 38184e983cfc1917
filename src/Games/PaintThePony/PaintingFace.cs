/*
 * One face of the paint-the-pony field, at RowIndex and ColumnIndex; a click is handed to the
 * field, which recolors the face with a color pack.
 */
using Assets.Scripts.Games.PaintThePony;
using Assets.Scripts.Games.PaintThePony.Fielding;
using UnityEngine;

namespace Games.PaintThePony
{
    public class PaintingFace : MonoBehaviour
    {
        public int RowIndex;
        public int ColumnIndex;
        public SpriteRenderer HairSprite;
        public SpriteRenderer EyesSprite;
        public SpriteRenderer BodySprite;
        public SpriteRenderer HornSprite;
        public FacesField Field { get; set; }

        public void SetColorPack(FaceColorPack colorPack)
        {
            HairSprite.color = colorPack.HairColor;
            EyesSprite.color = colorPack.EyesColor;
            BodySprite.color = colorPack.BodyColor;
            HornSprite.color = colorPack.BodyColor;
        }

        private void OnMouseDown()
        {
            Field.OnFaceClicked(this);
        }
    }
}
