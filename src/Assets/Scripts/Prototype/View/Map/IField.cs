/*
 * Describes a map field as the rest of the code sees it: grid coordinates and world position,
 * neighbours, movement cost and access, terrain type, the clickable and faction member it holds,
 * and its Unity objects. Its methods set it up from coordinates or a FieldModel, turn it into each
 * terrain type, ask whether it can become one, and test which type it is.
 */
using System.Collections.Generic;
using Rendania.Model;
using UnityEngine;

public interface IField {
    int X { get; }
    int Y { get; }
    Vector3 Postion { get; }
    List<IField> nearbyFields { get; }
    int MovementCost { get; }
    bool Accessible { get; }
    bool HaveStaticSprite { get; }
    FieldType Type { get; }
    IClickableField Clickable { get; }
    IFactionMember FactionMember { get; }
    GameObject GameObject { get; }
    Transform Transform { get; }
    SpriteRenderer SpriteRenderer { get; }

    void Setup(int x, int y);
    void Setup(FieldModel model);
    Vector2Int ToVector();
    void SetAsGrass();
    void SetAsWater();
    void SetAsMountain();
    void SetAsTown();
    void SetAsCapital();
    void SetAsForest();
    void SetAsSnow();
    void AdjustToType();
    void ShowUpgrade(int stage);
    void Change(FieldModelChange change);

    bool CanBecomeTown();
    bool CanBecomeWater();
    bool CanBecomeMountain();
    bool CanBecomeForest();
    bool CanBecomeSnow();

    bool IsTown();
    bool IsWater();
    bool IsMountain();
    bool IsCapital();
    bool IsCity();
    bool IsForest();
    bool IsSnow();
}
