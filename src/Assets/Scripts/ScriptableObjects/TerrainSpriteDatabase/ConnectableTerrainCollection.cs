/*
 * Groups connectable terrain variants under the field type they belong to.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Hex/ConnectableTerrainCollection")]
public class ConnectableTerrainCollection : ScriptableObject
{
    public FieldType Type;
    public List<ConnectableTerrain> Terrains;
}
