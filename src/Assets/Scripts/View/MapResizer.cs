/*
 * Resizes the map sprite to the current map dimensions and realigns dependent layout whenever a
 * map becomes ready, and once at Start. Adjust runs in a fixed order: sprite size, fields parent,
 * edge sprites, then camera bounds, so later steps work from the new size.
 */
using Rendania.Model.State;
using Rendania.Services;
using UnityEngine;

namespace Rendania.View
{
    public class MapResizer : HexMB
    {
        public SpriteRenderer spriteRenderer;
        public CameraMover cameraMover;
        public MapEdgesAdjuster edges;

        public Transform mapParent;
        public Transform fieldsParent;
        public Vector2 fieldsParentOffset;

        void Start()
        {
            Controller.Services.OnMapReady += Adjust;
            Adjust();
        }

        void OnDestroy()
        {
            if (Controller != null)
                Controller.Services.OnMapReady -= Adjust;
        }

        void Adjust()
        {
            SetupSpriteSize();
            SetupFieldsParent();
            edges.Adjust();
            cameraMover.RedefineBounds();
        }

        void SetupSpriteSize()
        {
            // A 10-by-8 map gives 10 × 1.25 + 5.46 = 17.96 wide and 8 × 1.44 + 5.95 = 17.47 high.
            float w = MapService.MapWidth * 1.25f + 5.46f;
            float h = MapService.MapHeight * 1.44f + 5.95f;
            spriteRenderer.size = new Vector2(w, h);
        }

        void SetupFieldsParent()
        {
            // The bottom-left corner of a sprite-sized box centred on this transform, shifted by
            // the offset. The z value is kept.
            var bottomLeft = (Vector2)transform.position - spriteRenderer.size / 2 + fieldsParentOffset;
            fieldsParent.transform.position = new Vector3(bottomLeft.x, bottomLeft.y, fieldsParent.transform.position.z);
        }
    }
}
