/*
 * Asset created from the editor menu that groups maps under a display name marked for translation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Model {
    [CreateAssetMenu(menuName = "Hex/MapEditor/MapsCollection")]
    public class MapsCollection : SO {
        [Translatable]
        public string displayName;
        public List<MapModel> maps;
    }
}
