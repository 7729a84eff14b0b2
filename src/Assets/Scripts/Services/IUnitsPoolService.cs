/*
 * Declares loading a unit from a setup command and race, with an optional prefab, plus unloading.
 */
namespace Rendania.Services {
  public interface IUnitsPoolService : IService {
    void LoadUnit(UnitSetupCommand command, Race race, Unit customPrefab = null); 

    void UnloadUnit(IUnit unit);
  }
}
