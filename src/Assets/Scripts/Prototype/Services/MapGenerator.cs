/*
 * Shared hex-grid builder. A subclass sets Width and Height and creates grid, then SpawnFields
 * instantiates the Field prefab once per cell under parent, positions it and lets the subclass
 * configure it through SetupField. SetSurroundingFields then fills each field's neighbour list for
 * an offset-column layout in which odd columns sit half a row higher, matching
 * CalculateFieldPosition.
 */
using UnityEngine;
using System;
using Rendania.Model;

namespace Rendania.Services {
    public abstract class MapGenerator {
        protected int Width { get; private set; }
        protected int Height { get; private set; }
        public FieldsMap<IField> grid;
        public Transform parent;

        public void SetMapSize(int width, int height) {
            Width = width;
            Height = height;
        }

        protected abstract void SetupField(IField field, int x, int y);

        /// <summary>
        /// Even and odd columns have different diagonal neighbours because odd columns are shifted
        /// up; each field gets up to six entries, fewer at the map edges.
        /// </summary>
        public void SetSurroundingFields(IField field) {
            if (field.X % 2 == 0)
                AddForEvenField(field);
            else
                AddForOddField(field);
        }

        /// <summary>
        /// For an even column x the neighbours are (x,y+1), (x+1,y), (x+1,y-1), (x,y-1), (x-1,y-1)
        /// and (x-1,y), each added only if it lies inside the grid.
        /// </summary>
        void AddForEvenField(IField field) {
            if (field.Y < Height - 1)
                field.nearbyFields
                    .Add(grid.GetField(field.X, field.Y + 1));

            if (field.X + 1 < Width)
                field.nearbyFields
                    .Add(grid.GetField(field.X + 1, field.Y));

            if (field.Y > 0 && field.X < Width  -1)
                field.nearbyFields
                    .Add(grid.GetField(field.X + 1, field.Y - 1));

            if (field.Y > 0)
                field.nearbyFields
                    .Add(grid.GetField(field.X, field.Y - 1));

            if (field.X > 0 && field.Y > 0)
                field.nearbyFields
                    .Add(grid.GetField(field.X - 1, field.Y - 1));

            if (field.X > 0)
                field.nearbyFields
                    .Add(grid.GetField(field.X - 1, field.Y));
        }

        /// <summary>
        /// For an odd column the diagonals lie one row up instead: (x+1,y+1) and (x-1,y+1).
        /// </summary>
        void AddForOddField(IField field) {
            if (field.Y < Height - 1)
                field.nearbyFields
                    .Add(grid.GetField(field.X, field.Y + 1));

            if (field.X < Width - 1 && field.Y < Height - 1)
                field.nearbyFields
                    .Add(grid.GetField(field.X + 1, field.Y + 1));

            if (field.X < Width - 1)
                field.nearbyFields
                    .Add(grid.GetField(field.X + 1, field.Y));

            if (field.Y > 0)
                field.nearbyFields
                    .Add(grid.GetField(field.X, field.Y - 1));

            // An odd column index is at least 1, so the left neighbour always exists and needs no
            // bound check.
            field.nearbyFields
                .Add(grid.GetField(field.X - 1, field.Y));

            if (field.X > 0 && field.Y < Height - 1)
                field.nearbyFields
                    .Add(grid.GetField(field.X - 1, field.Y + 1));
        }

        protected void SpawnFields() {
            var prefab = Resources.Load<GameObject>(
                PrefabAttribute.PrefabPath<Field>()
            );

            // Columns are outer and rows inner, so fields are listed column by column: index = x *
            // Height + y.
            for (int x = 0; x < Width; x++)
                for (int y = 0; y < Height; y++)
                    grid.fields.Add(SpawnGrass(x, y, prefab));
        }

        IField SpawnGrass(int x, int y, GameObject prefab) {
            GameObject instance = UnityEngine.Object.Instantiate(prefab, parent);
            instance.transform.localPosition = CalculateFieldPosition(x, y);
            IField field = instance.GetComponent<IField>();
            SetupField(field, x, y);
            return field;
        }

        public Vector2 CalculateFieldPosition(int x, int y) {
            // Columns are 1.3 apart and rows 1.5; odd columns get an extra 0.75 lift, e.g. (0,0)
            // lands at (0, 0.75) and (1,0) at (1.3, 1.5).
            float offsetY = x % 2 == 0 ? .75f : 1.5f;

            return new Vector2(
                x * 1.3f,
                y * 1.5f + offsetY
            );
        }
    }
}
