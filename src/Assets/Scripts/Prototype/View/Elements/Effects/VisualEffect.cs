/*
 * Pooled effect object: Show stamps the time and activates it, Update hides it and returns it to
 * the pool once time seconds have passed, and until then keeps its content posed for the camera
 * zoom.
 */
using UnityEngine;
using Controller;
using Services;

public class VisualEffect : HexMB, IVisualEffect {
    [SerializeField] private EffectType type;
    public float time = 1f;

    [Header("ZOOM ADJUSTMENT")]
    public Transform content;
    public bool adjustToZoom;
    public Vector3 zoomedOutPosition;
    public Vector3 zoomedOutRotation;
    public Vector3 initialPosition;
    public Vector3 initialRotation;

    private float lastShow;

    public EffectType Type => type;

    public void Show() {
        lastShow = Time.time;
        AdjustToZoom(CameraManager.ZoomFactor);
        gameObject.SetActive(true);
    }

    public void ForceHide() => Hide();

    void Update() {
        if (ShouldHide()) Hide();
        else AdjustToZoom(CameraManager.ZoomFactor);
    }


    /// <summary>
    /// Zoom factor 0 gives the initial pose, 1 the zoomed-out pose and 0.5 a pose halfway between.
    /// </summary>
    void AdjustToZoom(float factor) {
        if (!adjustToZoom) return;

        content.localPosition = Vector3.Lerp(
            initialPosition,
            zoomedOutPosition,
            factor
        );

        content.localRotation = Quaternion.Euler(Vector3.Lerp(
            initialRotation,
            zoomedOutRotation,
            factor
        ));
    }

    /// <summary>
    /// A time of zero or less never expires, so such effects stay until ForceHide; e.g. time 1
    /// shown at 10s hides on the first frame after 11s.
    /// </summary>
    bool ShouldHide() => 
        time > 0 && Time.time > lastShow + time;

    void Hide() {
        gameObject.SetActive(false);
        EffectsPoolService.HideEffect(this);
    }

    void OnValidate() {
        content = this.EnsureComponent(content, "Content");
    }
}
