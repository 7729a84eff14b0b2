/*
 * Applies morale changes to units. Game start subscribes to the turn event and game end
 * unsubscribes from it; on each turn, idle units of the current faction are penalised. Combat and
 * capture events go through ImpactMorale, which takes a MoraleImpact from Settings, applies its
 * parts to both factions, to nearby units and to the acting unit, and then raises MoraleChanged
 * once. The power helpers at the end change morale without raising MoraleChanged.
 */
using System;
using System.Collections.Generic;
using Rendania;
using Rendania.Model;
using Rendania.Services;
using UnityEngine;

namespace Rendania.Services {
public class MoraleService : Service, IMoraleService {
    public Action MoraleChanged { get; set; }

    public override void OnGameStart() {
        Services.TurnService.OnNextTurn += OnNewTurn;
    }

    public override void OnGameEnd() {
        Services.TurnService.OnNextTurn -= OnNewTurn;
    }

    /// <summary>
    /// Penalises whichever faction TurnService.Current names when the event fires.
    /// </summary>
    void OnNewTurn() {
        ImpactUnusedUnits(Services.TurnService.Current);
    }

    void ImpactUnusedUnits(Faction faction) {
        List<IUnit> units = Services.UnitsService.GetAllUnits(faction).FindAll(IsUnused);
        ImpactUnits(units, Settings.UnusedUnitMoraleImpact);
        MoraleChanged?.Invoke();
    }

    /// <summary>
    /// Example: with a threshold of 3 and LastUsedTurn 5, a unit counts as unused from turn 9 on,
    /// since 5+3&lt;9. Units standing on city fields never count.
    /// </summary>
    bool IsUnused(IUnit unit) => unit.LastUsedTurn + Settings.TurnsToImpactUnusedUnitsMorale < Services.TurnService.TurnCount && !unit.Field.IsCity();

    public void UnitAttacked(IUnit unit, Faction attackedFaction) {
        ImpactMorale(unit, attackedFaction, Settings.MoraleImpactAttacked);
    }

    public void UnitWonAttack(IUnit unit, Faction attackedFaction) {
        ImpactMorale(unit, attackedFaction, Settings.MoraleImpactAttackWon);
    }

    public void TownCaptured(IUnit unit, Faction attackedFaction) {
        ImpactMorale(unit, attackedFaction, Settings.MoraleImpactTownCaptured);
    }

    public void CapitalCaptured(IUnit unit, Faction attackedFaction) {
        ImpactMorale(unit, attackedFaction, Settings.MoraleImpactCapitalCaptured);
    }

    /// <summary>
    /// Applies the whole-faction impacts first, then the nearby impacts, both centred on the acting
    /// unit's field. The acting unit is left out of the nearby attacker impact and gets
    /// AttackerUnitImpact instead.
    /// </summary>
    void ImpactMorale(IUnit unit, Faction attackedFaction, MoraleImpact impact) {
        ImpactFaction(attackedFaction, impact.DefenderFactionImpact);
        ImpactFaction(unit.FactionMember.Faction, impact.AttackerFactionImpact);

        ImpactNearbyUnits(unit.FactionMember.Faction, unit.Field, impact.NearbyAttackerUnitsImpact, impact.NearbyImpactDistance, unit);
        ImpactNearbyUnits(attackedFaction, unit.Field, impact.NearbyDefenderUnitsImpact, impact.NearbyImpactDistance);

        ImpactUnit(unit, impact.AttackerUnitImpact);

        MoraleChanged?.Invoke();
    }

    void ImpactFaction(Faction faction, int impact) {
        ImpactUnits(GetUnits(faction), impact);
    }

    /// <summary>
    /// The optional unit is removed from the range result before the impact is applied.
    /// </summary>
    void ImpactNearbyUnits(Faction faction, IField field, int impact, int distance, IUnit exclude = null) {
        var units = Services.UnitsService.GetAllUnitsInRange(faction, field, distance);
        if(exclude != null) {
            units.Remove(exclude);
        }
        ImpactUnits(units, impact);
    }

    void ImpactUnits(List<IUnit> units, int impact) {
        foreach(var u in units) {
            ImpactUnit(u, impact);
        }
    }

    void ImpactUnit(IUnit unit, int impact) {
        unit.ChangeMorale(impact);
    }

    /// <summary>
    /// Uses AddMoraleWithoutLimit instead of ChangeMorale and does not raise MoraleChanged.
    /// </summary>
    public void GrantExtraMorale(Faction faction, int count) {
        foreach(IUnit u in GetUnits(faction)) {
            u.AddMoraleWithoutLimit(count);
        }
    }

    List<IUnit> GetUnits(Faction faction) => Services.UnitsService.GetAllUnits(faction);

    /// <summary>
    /// Applies count as given, through ChangeMorale, to every unit UnitsService lists as an enemy
    /// of except; MoraleChanged is not raised.
    /// </summary>
    public void ReduceEnemiesMorale(Faction except, int count) {
        var enemies = Services.UnitsService.GetAllEnemyUnitsFor(except);
        for(int i = 0; i < enemies.Count; i++) {
            ImpactUnit(enemies[i], count);
        }
    }
}
}
