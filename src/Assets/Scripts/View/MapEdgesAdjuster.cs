/*
 * Positions eight edge sprites around a map sprite's world bounds and stretches the four straight
 * edges between them. Adjust must run its steps in order, because SetMapData caches the position
 * and half size the other steps read. The class runs in edit mode, so ticking refresh in the
 * inspector re-runs Adjust once.
 */
using UnityEngine;

namespace Rendania.View
{
    [ExecuteInEditMode]
    public class MapEdgesAdjuster : HexMB
    {
        /// <summary>
        /// Fixed thickness of the edge sprites, also subtracted from their stretched length.
        /// </summary>
        const float spritesWidth = 1.49f;

        public SpriteRenderer mapRenderer;

        /// <summary>
        /// Per-side gaps added outward from the map bounds. A positive value moves that edge away
        /// from the map.
        /// </summary>
        public float upperOffset;
        public float lowerOffset;
        public float rightOffset;
        public float leftOffset;

        public SpriteRenderer U;
        public SpriteRenderer UR;
        public SpriteRenderer UL;
        public SpriteRenderer R;
        public SpriteRenderer L;
        public SpriteRenderer D;
        public SpriteRenderer DR;
        public SpriteRenderer DL;


        Vector2 mapPos;
        Vector2 halfMapSize;

        public bool refresh;

        public void Adjust()
        {
            SetMapData();
            AdjustPositions();
            AdjustSizes();
        }

        private void SetMapData()
        {
            mapPos = mapRenderer.transform.position;
            // Uses renderer bounds, which are in world space and include scale.
            halfMapSize = new Vector2(mapRenderer.bounds.size.x / 2, mapRenderer.bounds.size.y / 2);
        }

        void AdjustPositions()
        {
            // A Vector2 assigned to a position sets z to 0. Corners combine the two offsets of
            // their sides.
            U.transform.position = mapPos + new Vector2(0, halfMapSize.y + upperOffset);
            D.transform.position = mapPos - new Vector2(0, halfMapSize.y + lowerOffset);
            R.transform.position = mapPos + new Vector2(halfMapSize.x + rightOffset, 0);
            L.transform.position = mapPos - new Vector2(halfMapSize.x + leftOffset, 0);

            UR.transform.position = mapPos + new Vector2(halfMapSize.x + rightOffset, halfMapSize.y + upperOffset);
            UL.transform.position = mapPos + new Vector2(-(halfMapSize.x + leftOffset), halfMapSize.y + upperOffset);
            DR.transform.position = mapPos + new Vector2(halfMapSize.x + rightOffset, -(halfMapSize.y + lowerOffset));
            DL.transform.position = mapPos + new Vector2(-(halfMapSize.x + leftOffset), -(halfMapSize.y + lowerOffset));
        }

        void AdjustSizes()
        {
            // For bounds of 20 by 10 with zero offsets, U and D are 10 apart, so vertical is 10 -
            // 1.49 = 8.51. Horizontal is 20 - 1.49 = 18.51.
            float vertical = Vector2.Distance(U.transform.position, D.transform.position) - spritesWidth;
            float horizontal = Vector2.Distance(R.transform.position, L.transform.position) - spritesWidth;

            // U and D take the horizontal length and R and L the vertical one as the first size
            // component.
            U.size = new Vector2(horizontal, spritesWidth);
            D.size = new Vector2(horizontal, spritesWidth);
            R.size = new Vector2(vertical, spritesWidth);
            L.size = new Vector2(vertical, spritesWidth);
        }

        void Update()
        {
            if (refresh)
            {
                // Cleared first so one tick triggers a single adjust.
                refresh = false;
                Adjust();
            }
        }
    }
}
