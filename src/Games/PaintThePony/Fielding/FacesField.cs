/*
 * Models the face-painting grid as a map of bools by row and column, where each cell's value picks
 * one of two color packs for the face at that position. Callers fill Faces and set starting colors
 * with ApplyColorPack. A click flips the clicked cell, recolors its face, spawns a splash in the
 * new body color and raises OnFulfilled when every cell holds the same value. Faces and map cells
 * are matched through each face's RowIndex and ColumnIndex.
 */
using Assets.Plugins.RichUnity.Spawners;
using Assets.Scripts.Dragging;
using Games.PaintThePony;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Games.PaintThePony.Fielding
{
    public class FacesField
    {
        public readonly UnityEvent OnFulfilled = new UnityEvent();

        readonly List<PaintingFace> faces;
        readonly bool[,] facesMap;

        public FacesField(int rowNumber, int columnNumber, FaceColorPack firstColorPack, FaceColorPack secondColorPack, ObjectPool splashesObjectPool)
        {
            this.splashesObjectPool = splashesObjectPool;

            facesMap = new bool[rowNumber, columnNumber];
            // Only reserves capacity; the list starts empty and is filled through Faces.
            faces = new List<PaintingFace>(rowNumber * columnNumber);

            FirstColorPack = firstColorPack;
            SecondColorPack = secondColorPack;
        }

        public List<PaintingFace> Faces
        {
            get { return faces; }
        }
        private FaceColorPack FirstColorPack { get; set; }
        private FaceColorPack SecondColorPack { get; set; }
        public int ColumnNumber
        {
            get { return facesMap.GetLength(1); }
        }
        public int RowNumber
        {
            get { return facesMap.GetLength(0); }
        }
        public int Count
        {
            get { return ColumnNumber * RowNumber; }
        }

        private readonly ObjectPool splashesObjectPool;

        public bool this[int rowIndex, int columnIndex]
        {
            get
            {
                return facesMap[rowIndex, columnIndex];
            }
        }

        private bool IsFulfilled()
        {
            var first = facesMap[0, 0];
            // Flattens the map and compares every cell with the top-left one; in a 2 by 2 map, all
            // false or all true counts as fulfilled, and one differing cell does not.
            return Enumerable.Cast<bool>(facesMap).All(faceColor => faceColor == first);
        }

        private FaceColorPack ColorPackByMapValue(bool value)
        {
            return value ? SecondColorPack : FirstColorPack;
        }

        private void SwapColor(int rowIndex, int columnIndex)
        {
            facesMap[rowIndex, columnIndex] = !facesMap[rowIndex, columnIndex];
        }

        public FaceColorPack ApplyColorPack(PaintingFace paintingFace, bool useFirstColor)
        {
            // ColorPackByMapValue maps false to FirstColorPack, so the cell takes the flag's
            // opposite.
            facesMap[paintingFace.RowIndex, paintingFace.ColumnIndex] = !useFirstColor;
            return ApplyColor(paintingFace);
        }

        public void OnFaceClicked(PaintingFace paintingFace)
        {
            SwapColor(paintingFace.RowIndex, paintingFace.ColumnIndex);
            var colorPack = ApplyColor(paintingFace);

            var splash = splashesObjectPool.Spawn<Splash>();
            splash.SetColor(colorPack.BodyColor);
            splash.transform.position = paintingFace.transform.position;

            // Recoloring and the splash happen first, so listeners see the final face colors.
            if(IsFulfilled())
            {
                OnFulfilled.Invoke();
            }
        }

        private FaceColorPack ApplyColor(PaintingFace paintingFace)
        {
            var colorPack = ColorPackByMapValue(facesMap[paintingFace.RowIndex, paintingFace.ColumnIndex]);
            paintingFace.SetColorPack(colorPack);
            // Horn visibility follows the pack too.
            paintingFace.HornSprite.gameObject.SetActive(colorPack.HornEnabled);
            return colorPack;
        }

        public void Clear()
        {
            // Deactivates the face objects only; the list and the map keep their contents.
            for (int i = 0; i < Faces.Count; i++)
            {
                Faces[i].gameObject.SetActive(false);
            }
        }
    }
}
