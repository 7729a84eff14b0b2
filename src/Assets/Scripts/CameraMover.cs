/*
 * Pans a camera holder by pointer drags, lets it keep gliding with decaying inertia after a drag
 * ends, and clamps it inside bounds taken from a map sprite. The drag callbacks set the flags that
 * Update reads each frame. OnDrag and UpdateInertia share delta, so the last drag step starts the
 * glide. Whenever more than one touch is down, both dragging and gliding pause.
 */
using Rendania;
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraMover : HexMB, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    /// <summary>
    /// Inertia stops once both delta components lie strictly within plus or minus this value.
    /// </summary>
    private const float epsilon = 1.4E-44f;

    public Camera mainCamera;

    public Transform cameraHolder;

    public SpriteRenderer map;

    Vector3 delta;

    bool dragging;

    bool inertia;

    [HideInInspector]
    public Vector2 lowerBound;

    [HideInInspector]
    public Vector2 upperBound;

    public Vector2 upperBoundsOffset;

    public Vector2 lowerBoundsOffset;

    /// <summary>
    /// While a drag is active, inertia is cleared, so a glide only runs between OnEndDrag and the
    /// next drag.
    /// </summary>
    public void Update()
    {
        if (Input.touchCount > 1)
            return;

        if (!dragging && inertia)
        {
            UpdateInertia();
        }
        else
        {
            inertia = false;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragging = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 1)
            return;

        // Negated, so the holder moves against the pointer's direction.
        delta = -mainCamera.ScreenToViewportPoint(eventData.delta);
        UpdateCameraPosition(delta * Settings.CameraDragSpeed);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragging = false;
        inertia = true;
    }

    void UpdateInertia()
    {
        // Decays toward zero. With a rate of 5 and a frame of 0.02 s, delta keeps 90% of itself
        // each frame. Unscaled time keeps the glide unaffected by Time.timeScale.
        delta -= delta * Settings.CameraDragDeccelerationRate * Time.unscaledDeltaTime;
        UpdateCameraPosition(delta * Settings.CameraDragSpeed);

        if (delta.y >= 0 && delta.y < epsilon || delta.y < 0 && delta.y > -epsilon)
        {
            if (delta.x >= 0 && delta.x < epsilon || delta.x < 0 && delta.x > -epsilon)
            {
                inertia = false;
            }
        }
    }

    void UpdateCameraPosition(Vector3 offset)
    {
        // X is scaled by 1.4 and y is not. The clamp that follows keeps the holder inside the
        // bounds after any move.
        cameraHolder.position = new Vector3(cameraHolder.position.x + offset.x * 1.4f,
            cameraHolder.position.y + offset.y,
            cameraHolder.position.z);
        cameraHolder.position = new Vector3(Mathf.Clamp(cameraHolder.position.x, lowerBound.x, upperBound.x),
            Mathf.Clamp(cameraHolder.position.y, lowerBound.y, upperBound.y),
            cameraHolder.position.z);
    }

    public void RedefineBounds(float reduceFactor = 0f)
    {
        // A reduceFactor of 0 gives the map edges plus offsets, and 1 collapses them onto the map
        // centre. For example, a width of 20 at x 0 with factor 0.5 gives x bounds of -5 and 5. On
        // y, the ease-in and ease-out curves close the two edges at different rates.
        lowerBound = new Vector2(Mathf.Lerp(map.transform.position.x - map.size.x / 2 + lowerBoundsOffset.x, map.transform.position.x, reduceFactor),
            Mathf.Lerp(map.transform.position.y - map.size.y / 2 + lowerBoundsOffset.y, map.transform.position.y, Easing.Sinusoidal.In(reduceFactor)));
        upperBound = new Vector2(Mathf.Lerp(map.transform.position.x + map.size.x / 2 + upperBoundsOffset.x, map.transform.position.x, reduceFactor),
            Mathf.Lerp(map.transform.position.y + map.size.y / 2 + upperBoundsOffset.y, map.transform.position.y, Easing.Sinusoidal.Out(reduceFactor)));
        // A zero move only re-clamps the holder into the new bounds.
        UpdateCameraPosition(Vector3.zero);
    }
}
