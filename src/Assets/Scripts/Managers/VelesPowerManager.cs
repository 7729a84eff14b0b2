/*
 * Runs the Veles power as a one-shot targeting mode. It highlights the current faction's towns and
 * listens for clicks on any field or friendly unit. The first click, or the start of a new turn,
 * removes every listener and restores the usual unit markers before reporting through the
 * completion callback. A town owned by the current faction gains unit growth, a sound and an
 * effect, and the result is true; any other click or a turn change reports false.
 */
using System;
using Rendania;
using Rendania.Services;
using UnityEngine;

public class VelesPowerManager
{
    private readonly IServices services;
    private readonly Action<bool> onComplete;
    private Faction faction;

    public VelesPowerManager(IServices services, Action<bool> onComplete)
    {
        this.services = services;
        this.onComplete = onComplete;
    }

    public void ManagePower()
    {
        // The faction is captured here so that listeners are later removed from the same faction's
        // units and towns.
        faction = services.TurnService.Current;
        // Clears any picked unit and hides the available-unit markers so that only the highlighted
        // towns stand out while a target is chosen.
        services.SelectorService.UnpickUnit();
        services.SelectorService.HideAviableUnits();
        AddListners();
        HighlightFriendlyCities();
    }

    private void AddListners()
    {
        services.MapService.Map.fields.ForEach(f => f.Clickable.AddListner(OnFieldClicked));
        services.UnitsService.GetAllUnits(faction)
                .ForEach(u => u.Clickable.AddListner(OnFriendlyUnitClicked));
        // Subscribes to turn changes so the mode is cancelled if the turn ends before a target is
        // clicked.
        services.TurnService.OnNextTurn += OnNewTurn;
    }

    private void HighlightFriendlyCities()
    {
        var cities = services.CitiesService.Towns.FindAll(c => c.FactionMember.Faction == faction);
        cities.ForEach(c => c.Clickable.Highlight(false));
    }

    private void UnhighlightFriendlyCities()
    {
        var cities = services.CitiesService.Towns.FindAll(c => c.FactionMember.Faction == faction);
        cities.ForEach(c => c.Clickable.UnHighlight());
    }

    private void OnFieldClicked(IField field)
    {
        // Listeners are removed before the outcome is handled, so only the first click counts.
        RemoveListners();
        RestorePreviousHighlight();

        // Only a town owned by the faction whose turn it is now can receive the power; everything
        // else cancels with false.
        if (field.IsTown() && field.FactionMember.Faction == services.TurnService.Current)
        {
            UsePower(field);
        }
        else
        {
            onComplete(false);
        }
    }

    /// <summary>
    /// Clicking a friendly unit is treated as clicking its field, and any unit selection is cleared
    /// afterwards.
    /// </summary>
    private void OnFriendlyUnitClicked(IUnit unit)
    {
        OnFieldClicked(unit.Field);
        services.SelectorService.UnpickUnit();
    }

    private void OnNewTurn()
    {
        RemoveListners();
        RestorePreviousHighlight();
        onComplete(false);
    }

    private void RemoveListners()
    {
        services.MapService.Map.fields.ForEach(f => f.Clickable.RemoveListner(OnFieldClicked));
        services.UnitsService.GetAllUnits(faction)
                .ForEach(u => u.Clickable.RemoveListner(OnFriendlyUnitClicked));
        services.TurnService.OnNextTurn -= OnNewTurn;
    }

    private void RestorePreviousHighlight()
    {
        UnhighlightFriendlyCities();
        services.SelectorService.ShowAviableUnits();
    }

    public void UsePower(IField cityField)
    {
        // Raises the town's unit growth by the amount set in the map model.
        cityField.GameObject.GetComponent<ICity>().ChengeUnitsIncrease(services.MapModelService.VelesPowerCityGrowth);
        services.Controller.SoundsManager.PlaySoundEffect(services.Controller.SoundReferences.SkillRest);
        ShowGoldCity(cityField);

        onComplete(true);
    }

    private void ShowGoldCity(IField field)
    {
        services.EffectsPoolService.ShowEffect(EffectType.VelesPower, field.Transform, false);
    }
}
