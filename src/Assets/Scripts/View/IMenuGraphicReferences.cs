/*
 * Declares sprite lookups: an icon per race and a ranking icon per faction.
 */
using UnityEngine;

namespace Rendania.View {
  public interface IMenuGraphicReferences {
    Sprite GetIconFor(Race race);
    Sprite GetRankingIconFor(Faction faction);
  }

}
