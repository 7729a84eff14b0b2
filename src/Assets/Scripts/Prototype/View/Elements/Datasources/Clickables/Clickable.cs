/*
 * Base for clickable map objects. A click runs Pick only while the collider is enabled and then
 * blocks further clicks for half a second; highlighting toggles a child named Highlight once per
 * state change, and ResetState returns everything to its starting state.
 */
using System.Collections;
using UnityEngine;
using Services;
using UnityEngine.EventSystems;

public abstract class Clickable : HexMB, IClickable {
    [SerializeField] private PolygonCollider2D polygonCollider;

    bool onCooldown;
    Coroutine cooldown;
    bool highlighted;

    public abstract void Pick();

    public override void OnPointerClicked(PointerEventData eventData) {
        if (onCooldown) return;
        Click();
    }

    public virtual void Click() {
        if (polygonCollider.enabled) {
            Pick();
            cooldown = StartCoroutine(Cooldown());
        }
    }

    public virtual void Highlight(bool force = false) {
        if (!highlighted) {
            FindChild("Highlight").SetActive(true);
            highlighted = true;
        }
    }

    public virtual void UnHighlight() {
        if (highlighted) {
            FindChild("Highlight").SetActive(false);
            highlighted = false;
        }
    }

    public void Switch(bool enabled) {
        polygonCollider.enabled = enabled;
    }

    IEnumerator Cooldown() {
        onCooldown = true;
        yield return new WaitForSeconds(.5f);
        onCooldown = false;
    }

    /// <summary>
    /// Stopping the coroutine alone would leave onCooldown true, so the flag is cleared explicitly
    /// as well.
    /// </summary>
    public void ResetState() {
        if (cooldown != null) StopCoroutine(cooldown);
        polygonCollider.enabled = true;
        onCooldown = false;
        UnHighlight();
    }
}
