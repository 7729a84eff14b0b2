/*
 * Declares gathering an AIMoveData result for one faction.
 */
using Rendania.Services.AI;

namespace Rendania.Services.AI {
  public interface IAIDataColector {
    AIMoveData CollectData(Faction faction);
  }
}
