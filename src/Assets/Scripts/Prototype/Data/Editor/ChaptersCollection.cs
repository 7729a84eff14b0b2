/*
 * Asset created from the editor menu that lists chapters, each one a maps collection.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Model {
    [CreateAssetMenu(menuName = "Hex/MapEditor/ChaptersCollection")]
    public class ChaptersCollection : SO {
        public List<MapsCollection> chapters;
    }
}
