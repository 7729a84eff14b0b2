/*
 * Click handling for a unit. Clicks on a unit of the faction whose turn it is go through the base
 * Clickable handling, and every click is also passed to listeners added with AddListner, whatever
 * the faction.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickableUnit : Clickable, IClickableUnit
{
    Action<IUnit> onClick;

    IUnit Unit => GetComponent<Unit>();

    public override void OnPointerClicked(PointerEventData eventData)
    {
        if(Unit.FactionMember.Faction == TurnService.Current)
        {
            base.OnPointerClicked(eventData);
        }

        if (onClick != null)
        {
            onClick(Unit);
        }
    }

    public override void Pick()
    {
        Controller.Services.SelectorService.UnitClicked(Unit);
    }

    public override void Highlight(bool force = false)
    {
        // Units of AI-controlled factions are highlighted only when force is true. The base call
        // always receives false.
        if(NotAI() || force)
        {
            base.Highlight(false);
        }
    }

    private bool NotAI()
    {
        return !FactionService.AIControlled(Unit.FactionMember.Faction);
    }

    public void AddListner(Action<IUnit> onClick)
    {
        this.onClick += onClick;
    }

    public void RemoveListner(Action<IUnit> onClick)
    {
        this.onClick -= onClick;
    }
}
