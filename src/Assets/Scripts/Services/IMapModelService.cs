/*
 * Declares read access to map rules: player race, actor and race restrictions, power settings and
 * charging, AI spawn and mistake rates, goals and size.
 */
using System.Collections.Generic;
using Rendania.Model;
using UnityEngine.Rendering;

namespace Rendania.Services {
  public interface IMapModelService : IService {

    Race PlayersRace { get; }

    bool ActorsDefined { get; }

    /// <summary>
    /// Takes an explicit IMapModel argument, as do RacesRestrictedFor and PlayersRaceFor, where the
    /// matching properties take none.
    /// </summary>
    bool ActorsDefinedFor(IMapModel model);

    bool RacesRestricted { get; }

    bool RacesRestrictedFor(IMapModel model);

    bool PowersEnabled { get; }

    int PowersStartingCharges { get; }

    /// <summary>
    /// Holds one charge-per-field value for each of four named powers, with DefaultChargePerField
    /// as a fifth.
    /// </summary>
    float SvarogChargePerField { get; }
    float DevanaChargePerField { get; }
    float NyjaChargePerField { get; }
    float VelesChargePerField { get; }
    float DefaultChargePerField { get; }

    bool NeutralFieldPowerCharging { get; }
    bool FactionFieldPowerCharging { get; }

    float PossessedPowersChargeDecreaser { get; }

    int SvarogPowerMoraleGrowth { get; }
    int SvarogPowerMoraleReduction { get; }

    int VelesPowerCityGrowth { get; }

    int DevanaPowerUnitsGrowth { get; }

    int NyjaPowerDamage { get; }

    /// <summary>
    /// Declares three values per AI setting, one for each of Easy, Medium and Hard.
    /// </summary>
    float AIUnitsSpawnEasy { get; }
    float AIUnitsSpawnMedium { get; }
    float AIUnitsSpawnHard { get; }

    float AIMistakeChanceEasy { get; }
    float AIMistakeChanceMedium { get; }
    float AIMistakeChanceHard { get; }

    List<GoalModel> Goals { get; }

    Race PlayersRaceFor(IMapModel model);

    MapSize MapSize { get; }

  }
}
