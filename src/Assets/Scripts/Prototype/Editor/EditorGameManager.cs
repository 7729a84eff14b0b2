/*
 * Editor-scene behaviour deriving from HexMB, with no members of its own.
 */
using UnityEngine;

namespace Rendania.View {
    public class EditorGameManager : HexMB { }
}
