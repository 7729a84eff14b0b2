using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Controller;

/// <summary>
/// Draws the six edge sprites of a hex in its faction's colour. A side is shown where the neighbour
/// across it belongs to another faction, and on a map-edge tile the sides with no neighbour are
/// shown as well. The neighbour list is taken from the IField on the same object at the first
/// DisplayFaction call, and the map-edge sides are worked out once and cached. A neutral tile shows
/// no borders at all.
/// </summary>
public class FieldBorder : FactionMember {
    public SpriteRenderer up;
    public SpriteRenderer upRight;
    public SpriteRenderer downRight;
    public SpriteRenderer down;
    public SpriteRenderer downLeft;
    public SpriteRenderer upLeft;
    List<SpriteRenderer> outsideBorders;
    List<IField> nearbyFields;

    public override void DisplayFaction() {
        if (nearbyFields == null)
            nearbyFields = GetComponent<IField>().nearbyFields;

        foreach (IField field in nearbyFields)
            SwitchBorder(field, field.FactionMember.Faction != Faction);

        if (nearbyFields.Count < 6)
            SetOutSideBorder(nearbyFields);
    }

    /// <summary>
    /// The side is chosen from the direction to the neighbour: straight up or down for the same
    /// column, otherwise by the signs of y and x, e.g. a neighbour at (+1.3, +0.75) gives upRight.
    /// </summary>
    void SwitchBorder(IField field, bool enabled) {
        Vector2 relative = (field.Transform.position - transform.position).normalized;

        if (relative == Vector2.up)
            Switch(up, enabled);
        else if (relative == Vector2.down)
            Switch(down, enabled);
        else if (relative.y > 0)
            if (relative.x > 0)
                Switch(upRight, enabled);
            else
                Switch(upLeft, enabled);
        else if (relative.x > 0)
            Switch(downRight, enabled);
        else
            Switch(downLeft, enabled);
    }

    void SetOutSideBorder(List<IField> nearbyFields) {
        if (outsideBorders == null)
            FindOutsideBorders(nearbyFields);

        foreach (SpriteRenderer border in outsideBorders)
            Switch(border, true);
    }

    /// <summary>
    /// Starts from all six sides and removes each one that faces a neighbour, leaving only the
    /// sides along the map edge.
    /// </summary>
    void FindOutsideBorders(List<IField> nearbyFields) {
        outsideBorders = new List<SpriteRenderer> {
            up,
            upRight,
            upLeft,
            down,
            downRight,
            downLeft
        };

        foreach (IField field in nearbyFields) {
            Vector2 relative = (field.Transform.position - transform.position).normalized;

            if (relative == Vector2.up)
                outsideBorders.Remove(up);
            else if (relative == Vector2.down)
                outsideBorders.Remove(down);
            else if (relative.y > 0)
                if (relative.x > 0)
                    outsideBorders.Remove(upRight);
                else
                    outsideBorders.Remove(upLeft);
            else if (relative.x > 0)
                outsideBorders.Remove(downRight);
            else
                outsideBorders.Remove(downLeft);
        }
    }

    /// <summary>
    /// Neutral overrides enabled, so a neutral tile's borders are always hidden; the colour is set
    /// only on sprites left visible.
    /// </summary>
    void Switch(SpriteRenderer sprite, bool enabled) {
        enabled = enabled && Faction != Faction.Neutral;
        sprite.gameObject.SetActive(enabled);
        if (enabled) sprite.color = FactionColor(Faction);
    }
}
