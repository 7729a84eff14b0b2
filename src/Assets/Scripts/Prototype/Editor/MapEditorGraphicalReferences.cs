/*
 * Holds one default sprite per field type, assigned in the inspector, and returns the one matching
 * a given type.
 */
using UnityEngine;
using Rendania.Model;

public class MapEditorGraphicalReferences : MonoBehaviour {
    public Sprite defaultGrass;
    public Sprite defaultWater;
    public Sprite defaultMountain;
    public Sprite defaultTown;
    public Sprite defaultCapital;
    public Sprite defaultForest;
    public Sprite defaultSnow;

    /// <summary>
    /// Each of the seven handled types maps to its own field; any other type throws
    /// NotImplementedException, so a new field type needs a new case here.
    /// </summary>
    public Sprite GetDefaultSpriteFor(FieldType type) {
        switch (type) {
            case FieldType.Grass: return defaultGrass;
            case FieldType.Water: return defaultWater;
            case FieldType.Mountain: return defaultMountain;
            case FieldType.Town: return defaultTown;
            case FieldType.Capital: return defaultCapital;
            case FieldType.Forest: return defaultForest;
            case FieldType.Snow: return defaultSnow;
            default: throw new System.NotImplementedException();
        }
    }
}
