/*
 * Extension that tells whether a map appears in any collection of a list by scanning each
 * collection's maps in turn.
 */
using System.Collections.Generic;

namespace Rendania.Model {
    public static class MapsCollectionContainerExtension {
        public static bool ContainsMap(
                    this IList<MapsCollection> collection,
                    MapModel map
            ) {
            // Compares with ==, returning true at the first match and false when the list or every
            // maps list is empty.
            for (int c = 0; c < collection.Count; c++)
                for (int m = 0; m < collection[c].maps.Count; m++)
                    if (collection[c].maps[m] == map) return true;

            return false;
        }
    }
}
