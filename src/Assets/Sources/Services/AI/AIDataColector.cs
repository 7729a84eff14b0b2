/*
 * Gathers the faction's unused units into an AIMoveData snapshot that the move analyzer scores on
 * each step.
 */
namespace Rendania.Services.AI {
  public class AIDataColector : IAIDataColector {
    private readonly IServices services;

    public AIDataColector(IServices services) {
      this.services = services;
    }

    public AIMoveData CollectData(Faction faction) {
      return new AIMoveData(services.UnitsService.GetAllUnusedUnits(faction));
    }
  }
}
