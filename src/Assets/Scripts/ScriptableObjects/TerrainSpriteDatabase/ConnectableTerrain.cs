/*
 * A sprite set tied to a six-entry bool code, with all entries false by default.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Hex/ConnectableTerrain", order = 1)]
public class ConnectableTerrain : ScriptableObject
{
    public Sprite[] sprites;

    public bool[] code = new bool[6];
}
