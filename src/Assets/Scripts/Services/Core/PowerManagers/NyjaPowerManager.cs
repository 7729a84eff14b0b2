/*
 * Runs the targeted power. ManagePower clears the selection, listens for clicks on any field and
 * on the faction's own units and for the next turn, and highlights enemy units. The first of these
 * events removes the listeners, restores the highlights and reports through onComplete whether the
 * power was used; only a click on an enemy field uses it. UsePower can also be called directly
 * with a target, which skips selection.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;
using Rendania.Services;
using UnityEngine;

public class NyjaPowerManager {
    readonly IServices services;
    readonly Action<bool> onComplete;
    /// <summary>
    /// Fixed when ManagePower starts, so highlighting and listener removal use the faction that
    /// began the selection, even on the turn-change path.
    /// </summary>
    Faction faction;

    public NyjaPowerManager(IServices services, Action<bool> onComplete) {
        this.services = services;
        this.onComplete = onComplete;
    }

    public void ManagePower() {
        faction = services.TurnService.Current;
        services.SelectorService.UnpickUnit();
        services.SelectorService.HideAviableUnits();
        AddListners();
        HighlightEnemyUnits();
    }

    void AddListners () {
        services.MapService.Map.fields.ForEach(f => f.Clickable.AddListner(OnFieldClicked));
        services.UnitsService.GetAllUnits(faction).ForEach(u => u.Clickable.AddListner(OnFriendlyUnitClicked));
        services.TurnService.OnNextTurn += OnNewTurn;
    }

    void HighlightEnemyUnits() {
        List<IUnit> enemies = services.UnitsService.GetAllEnemyUnitsFor(faction);
        enemies.ForEach(u => u.Clickable.Highlight(true));
    }

    void UnhighlightEnemyUnits() {
        List<IUnit> enemies = services.UnitsService.GetAllEnemyUnitsFor(faction);
        enemies.ForEach(u => u.Clickable.UnHighlight());
    }

    /// <summary>
    /// The field status is judged against the current faction; Enemy uses the power and every other
    /// status cancels with false.
    /// </summary>
    void OnFieldClicked(IField field) {
        RemoveListners();
        RestorePreviousHighlight();

        FieldStatus fieldStatus = services.UnitsService.GetFieldStatus(field, services.TurnService.Current);

        switch(fieldStatus) {
        case FieldStatus.Enemy:
            var u = services.UnitsService.GetUnitAt(field);
            UsePower(u);
            break;

        case FieldStatus.Occupied:
        case FieldStatus.Free:
        case FieldStatus.Unreachable:
        default:
            onComplete(false);
            break;
        }
    }

    /// <summary>
    /// Passes NyjaPowerDamage from MapModelService to the target's KillUnits, plays the effect and
    /// sound, and reports true.
    /// </summary>
    public void UsePower(IUnit unit)
    {
        unit.UnitAnimator.ShowNyjaPower();
        unit.KillUnits(services.MapModelService.NyjaPowerDamage);
        services.Controller.SoundsManager.PlaySoundEffect(services.Controller.SoundReferences.SkillNyja);
        onComplete(true);
    }

    /// <summary>
    /// Clicking one of the faction's own units cancels the selection.
    /// </summary>
    void OnFriendlyUnitClicked(IUnit unit) {
        RemoveListners();
        RestorePreviousHighlight();
        onComplete(false);
    }

    /// <summary>
    /// The listeners are removed here, so a turn change cancels a pending selection only once.
    /// </summary>
    void OnNewTurn() {
        RemoveListners();
        RestorePreviousHighlight();
        onComplete(false);
    }

    void RemoveListners() {
        services.MapService.Map.fields.ForEach(f => f.Clickable.RemoveListner(OnFieldClicked));
        services.UnitsService.GetAllUnits(faction).ForEach(u => u.Clickable.RemoveListner(OnFriendlyUnitClicked));
        services.TurnService.OnNextTurn -= OnNewTurn;
    }

    /// <summary>
    /// Removes the enemy highlight and shows the selectable units again.
    /// </summary>
    void RestorePreviousHighlight () {
        UnhighlightEnemyUnits();
        services.SelectorService.ShowAviableUnits();
    }
}
