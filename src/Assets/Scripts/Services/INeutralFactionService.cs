/*
 * Declares one call that spawns units for the neutral faction.
 */
namespace Rendania.Services {
  public interface INeutralFactionService : IService {
    void SpawnUnits();
  }
}
