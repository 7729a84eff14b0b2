/*
 * Declares race and power-charge state per faction, a settable charges-changed callback, and the
 * powers manager.
 */
using System;
using UnityEngine;

namespace Rendania.Services {
  public interface IRacesService : IService {

    Action<Faction> OnChargesChanged { get; set; }

    IRacesPowersManager PowersManager { get; }

    Race GetRace(Faction faction);

    void SetRace(Faction faction, Race race);

    int GetPowerCharges(Faction faction);

    void RemovePowerCharge(Faction faction);

    void AddPowerChage(Faction faction);

    float GetPowerChargeProgress(Faction faction);

    /// <summary>
    /// Receives the taking faction and the field's faction as separate arguments.
    /// </summary>
    void FactionTakenField(Faction faction, Faction fieldFaction);
  }
}
