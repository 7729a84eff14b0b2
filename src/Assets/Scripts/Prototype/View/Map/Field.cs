/*
 * Hex tile component that stores its grid coordinates, neighbour list, terrain type and movement
 * cost, and shows the tile sprite, a name label and a city upgrade icon. It is set up either as
 * plain grass or from a FieldModel, after which the map generator fills nearbyFields. The type
 * setters fix the movement cost, the town and capital setters also add their city component, the
 * CanBecome checks read neighbour types, and Change applies editor edits to non-city tiles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Rendania.Model;
using TMPro;
using Z.EditorExt;
using Rendania.View;
using Services;
using static Consts.Texts;

[SelectionBase]
[Prefab("Prefabs/Field")]
public class Field : HexMB, IField {
    /// <summary>
    /// The FactionMember and ClickableField components are read through this cache.
    /// </summary>
    [SerializeField] private ComponentCache cache = null;
    public TextMeshPro TextMesh;
    public SpriteRenderer upgradeIcon;
    public SpriteRenderer spriteRenderer;

    public SpriteRenderer SpriteRenderer => spriteRenderer;
    public IClickableField Clickable => cache.Get<ClickableField>();
    public IFactionMember FactionMember => cache.Get<FactionMember>();
    public GameObject GameObject => gameObject;
    public Transform Transform => transform;
    public Vector3 Postion => transform.position;
    public int X { get; set; }
    public int Y { get; set; }
    /// <summary>
    /// Filled by the map generator from outside; both Setup methods replace it with an empty list,
    /// so neighbours must be linked after setup.
    /// </summary>
    public List<IField> nearbyFields { get; set; }
    public int MovementCost { get; private set; }
    /// <summary>
    /// Mountains get cost -1, making them the only inaccessible type set here.
    /// </summary>
    public bool Accessible => MovementCost >= 0;
    public bool HaveStaticSprite { get; private set; }
    public FieldType Type { get; private set; }

    public void Setup(int x, int y) {
        X = x;
        Y = y;
        name = ToString();
        SetupReferences();
        SetAsGrass();
    }

    /// <summary>
    /// The static-sprite flag is read later by Town to keep this sprite when the city changes
    /// hands.
    /// </summary>
    public void Setup(FieldModel model) {
        X = model.x;
        Y = model.y;
        name = ToString();
        HaveStaticSprite = model.staticSprite;
        SetupReferences();
        SetAs(model.type);
        AdjustRotation(model.rotation);
        AdjustSprite(model.sprite);
        AdjustName(
            model.fieldName,
            model.translateName,
            model.enlargeName
        );
    }

    void SetupReferences() {
        nearbyFields = new List<IField>();
    }

    /// <summary>
    /// Also used as the GameObject name, e.g. "[3,5]".
    /// </summary>
    public override string ToString() {
        return $"[{X},{Y}]";
    }

    public Vector2Int ToVector() {
        return new Vector2Int(X, Y);
    }

    public void SetAsGrass() {
        Type = FieldType.Grass;
        MovementCost = 1;
    }

    public void SetAsForest() {
        Type = FieldType.Forest;
        MovementCost = 1;
    }

    public void SetAsSnow() {
        Type = FieldType.Snow;
        MovementCost = 1;
    }

    public void SetAsWater() {
        Type = FieldType.Water;
        MovementCost = 2;
    }

    public void SetAsMountain() {
        Type = FieldType.Mountain;
        MovementCost = -1;
    }

    /// <summary>
    /// Adds and sets up a Town on this object and shows a name from the cities service at normal
    /// size.
    /// </summary>
    public void SetAsTown() {
        Type = FieldType.Town;
        MovementCost = 2;
        GameObject.AddComponent<Town>().Setup();
        SetUpFieldName(CitiesService
            .GetNameForTown(),
            false
        );
    }

    public void SetAsCapital() {
        Type = FieldType.Capital;
        MovementCost = 2;
        GameObject.AddComponent<Capital>().Setup();

        SetUpFieldName(CitiesService
            .GetNameForCapital(),
            true
        );

        spriteRenderer.sortingOrder += 1;
    }

    void SetUpFieldName(string name, bool enlarge) {
        TextMesh.gameObject.SetActive(true);
        TextMesh.text = name;
        TextMesh.transform.localScale = enlarge
            ? new Vector3(1.2f, 1.2f, 1.2f)
            : Vector3.one;
    }

    /// <summary>
    /// Types outside the seven handled cases throw NotImplementedException.
    /// </summary>
    public void SetAs(FieldType type) {
        switch (type) {
            case FieldType.Grass: SetAsGrass(); break;
            case FieldType.Water: SetAsWater(); break;
            case FieldType.Mountain: SetAsMountain(); break;
            case FieldType.Town: SetAsTown(); break;
            case FieldType.Capital: SetAsCapital(); break;
            case FieldType.Forest: SetAsForest(); break;
            case FieldType.Snow: SetAsSnow(); break;
            default: throw new NotImplementedException();
        }
    }

    public bool WaterNearby() {
        return nearbyFields.Any((f) => f.IsWater());
    }

    public bool CityNearby() {
        return nearbyFields.Any((f) => f.IsCity());
    }

    public bool CapitalNearby() {
        return nearbyFields.Any((f) => f.IsCapital());
    }

    /// <summary>
    /// Only grass can change type; towns and mountains also need no city next to them, and water
    /// needs no capital next to it.
    /// </summary>
    public bool CanBecomeTown() {
        return IsGrass() && !CityNearby();
    }

    public bool CanBecomeWater() {
        return IsGrass() && !CapitalNearby();
    }

    public bool CanBecomeMountain() {
        return IsGrass() && !CityNearby();
    }

    public bool CanBecomeForest() {
        return IsGrass();
    }

    public bool CanBecomeSnow() {
        return IsGrass();
    }

    public bool IsGrass() {
        return Type == FieldType.Grass;
    }

    public bool IsTown() {
        return Type == FieldType.Town;
    }

    public bool IsWater() {
        return Type == FieldType.Water;
    }

    public bool IsMountain() {
        return Type == FieldType.Mountain;
    }

    public bool IsCapital() {
        return Type == FieldType.Capital;
    }

    public bool IsCity() {
        return IsTown() || IsCapital();
    }

    public bool IsForest() {
        return Type == FieldType.Forest;
    }

    public bool IsSnow() {
        return Type == FieldType.Snow;
    }

    /// <summary>
    /// Connectable types get an edge sprite and rotation from the edge service, others a random
    /// sprite for their type.
    /// </summary>
    public void AdjustToType() {
        if (AssetsReferences.IsConnectable(Type))
            AdjustEdgeSprite(
                EdgeGeneratorService.GetFieldSprite(this)
            );
        else
            AdjustSprite(AssetsReferences.GetRandomField(Type));
    }

    void AdjustSprite(Sprite sprite) {
        SpriteRenderer.sprite = sprite;
    }

    /// <summary>
    /// Transform.Rotate adds zRot to the current rotation instead of setting it, unlike
    /// AdjustRotation.
    /// </summary>
    void AdjustEdgeSprite(EdgeSprite edgeSprite) {
        AdjustSprite(edgeSprite.sprite);
        SpriteRenderer.transform.Rotate(new Vector3(
            0,
            0,
            edgeSprite.zRot
        ));
    }

    void AdjustRotation(float zRotation) {
        spriteRenderer.transform.rotation = Quaternion.Euler(new Vector3(
            0,
            0,
            zRotation
        ));
    }

    /// <summary>
    /// The permanent upgrade effect is shown only while the icon is not yet active; the icon sits
    /// left of the label, e.g. a label 2 wide gives x = -1.1.
    /// </summary>
    public void ShowUpgrade(int stage) {
        if (!upgradeIcon.gameObject.activeInHierarchy)
            EffectsPoolService.ShowPermanentEffect(EffectType.CityUpgrade, transform);

        upgradeIcon.sprite = AssetsReferences.GetCityUpgradeIcon(stage);
        upgradeIcon.transform.localPosition = new Vector2(
            TextMesh.mesh.bounds.size.x / -2 - 0.1f,
            TextMesh.transform.localPosition.y
        );
        upgradeIcon.gameObject.SetActive(true);
    }

    /// <summary>
    /// A null or empty name leaves the current label as it is; otherwise the name is translated
    /// first when requested.
    /// </summary>
    void AdjustName(string fieldName, bool translateName, bool enlargeName) {
        if (String.IsNullOrEmpty(fieldName))
            return;

        var translatedName = translateName
            ? GetText(fieldName)
            : fieldName;

        SetUpFieldName(translatedName, enlargeName);
    }

    /// <summary>
    /// The type is switched only when it differs, so an unchanged city passes; the other properties
    /// are applied every time.
    /// </summary>
    public void Change(FieldModelChange change) {
        if (change.type != Type)
            ChangeType(change.type);

        HaveStaticSprite = change.staticSprite;
        AdjustRotation(change.rotation);
        AdjustSprite(change.sprite);
        AdjustName(
            change.fieldName,
            change.translateName,
            change.enlargeName
        );
    }

    /// <summary>
    /// Turning a city into another type and turning any tile into a town or capital both throw.
    /// </summary>
    private void ChangeType(FieldType type) {
        if (IsCity() || type == FieldType.Capital || type == FieldType.Town)
            throw new NotImplementedException(
                "Changing field from or to become city is not supported!"
            );

        SetAs(type);
    }
}
