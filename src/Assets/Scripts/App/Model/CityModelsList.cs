/*
 * Editor-creatable asset that holds a list of CitySpawnChange entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Model {
  [CreateAssetMenu(menuName = "Hex/MapEditor/CityModelsList")]
  public class CityModelsList : SO {
    public List<CitySpawnChange> list;
  }
}
