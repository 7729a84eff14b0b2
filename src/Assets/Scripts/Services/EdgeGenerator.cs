/*
 * Picks an edge sprite and rotation for a map field. It builds a six-slot code that marks which
 * sides border a field of another type, then searches the terrain collection for a matching code.
 * Fields with six neighbours compare types side by side. Fields with fewer neighbours start with
 * every side marked and clear each side where a same-type neighbour lies. When no terrain matches,
 * the code is shifted and the search repeated, and each shift adds 60 degrees to the rotation.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Rendania.Services {
    public class EdgeGenerator {

        /// <summary>
        /// One buffer is shared by every call. The returned code is this same array, so the next
        /// field overwrites it, and matching shifts it in place.
        /// </summary>
        private bool[] reusable = new bool[6];

        /// <summary>
        /// Returns a sprite and rotation for a given field
        /// </summary>
        public EdgeSprite GetFieldSprite(IField field, ConnectableTerrainCollection collection)
        {
            return CalculateRotation(field, GetFieldsCode(field), collection);
        }

        private bool[] GetFieldsCode(IField field)
        {
            ResetReusable();
            return field.nearbyFields.Count == 6
                ? GetCodeForInternalField(field)
                : GetCodeForExternalField(field);
        }

        [MustUseReturnValue]
        private bool[] GetCodeForInternalField(IField field)
        {
            List<IField> nearbyFields = field.nearbyFields;
            for (int i = 0; i < nearbyFields.Count; i++) {
                // Slot i is taken from nearbyFields[i], so the order of sides comes from the order
                // of that list.
                reusable[i] = field.Type != nearbyFields[i].Type;
            }
            return reusable;
        }
        [MustUseReturnValue]
        private bool[] GetCodeForExternalField(IField field)
        {
            List<IField> nearbyFields = field.nearbyFields;
            for (int i = 0; i < 6; i++) {
                reusable[i] = true;
            }

            for (int i = 0; i < nearbyFields.Count; i++) {
                if (field.Type != nearbyFields[i].Type) {
                    continue;
                }
                // The side is chosen by the direction to the neighbour: straight up is 0, upper
                // right 1, lower right 2, straight down 3, lower left 4 and upper left 5.
                Vector2 d = (nearbyFields[i].Transform.position - field.Transform.position).normalized;
                if (d == Vector2.up) {
                    reusable[0] = false;
                }
                else if (d == Vector2.down) {
                    reusable[3] = false;
                }
                else if (d.y > 0) {
                    if (d.x > 0) {
                        reusable[1] = false;
                    }
                    else {
                        reusable[5] = false;
                    }
                }
                else {
                    if (d.x > 0) {
                        reusable[2] = false;
                    }
                    else {
                        reusable[4] = false;
                    }
                }
            }
            return reusable;
        }

        private int CountEdges(bool[] code)
        {
            int result = 0;
            for (int i = 0; i < code.Length; i++) {
                if (code[i]) {
                    result++;
                }
            }
            return result;
        }

        private void ResetReusable()
        {
            for (int i = 0; i < 6; i++) {
                reusable[i] = false;
            }
        }

        [MustUseReturnValue]
        private EdgeSprite CalculateRotation(IField field, bool[] code, ConnectableTerrainCollection terrains)
        {
            // Up to seven lookups are made, with a shift between them; for example, a match on the
            // third try (i = 2) gives a rotation of 120 degrees.
            for (int i = 0; i < 7; i++) {
                ConnectableTerrain terrain = terrains.Terrains.Find(t => ArrayExtension.CompereUnsafe(code, t.code));
                if (terrain != null) {
                    return new EdgeSprite(60f * i,
                        terrain.sprites.RandomElement());
                }
                code.ShiftContent();
            }
            throw new MissingAssetException(field + " Can't find matching code for: " + code.Stringify());
        }

    }
}

public class EdgeSprite {

    public float zRot;
    public Sprite sprite;

    public EdgeSprite(float zRot, Sprite sprite)
    {
        this.zRot = zRot;
        this.sprite = sprite;
    }

}
