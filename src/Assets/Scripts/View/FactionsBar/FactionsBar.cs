/*
 * Drives the row of faction elements from turn, defeat and power events. Setup fills each element,
 * subscribes the handlers and sets the neutral element's visibility. ClearState removes the same
 * handlers and hides the neutral element, so Setup and ClearState must be called in pairs, or
 * handlers fire more than once. Every faction that can take a turn or lose needs an element in the
 * list, because ElementFor throws otherwise.
 */
using Rendania.Model;
using Rendania.Model.Configs;
using Rendania.Services;
using System;
using System.Collections.Generic;

namespace Rendania.View
{
    public class FactionsBar : HexMB
    {
        public List<FactionElement> elements;

        FactionElement current;

        public void Setup()
        {
            SetupElements();
            RefreshEvents();
            VerifyNeutrals();
        }

        void RefreshEvents()
        {
            TurnService.OnNextTurn += OnNextTurn;
            FactionService.OnFactionLost += OnFactionLost;
            RacesService.PowersManager.OnPowerUsed += OnPowerUsed;
        }

        void SetupElements()
        {
            foreach (var element in elements)
                element.Setup();   
        }

        /// <summary>
        /// Moves the highlight from the previous current element to the element of the faction
        /// whose turn starts. Neutral visibility is rechecked each turn.
        /// </summary>
        void OnNextTurn()
        {
            if (!GamePlayService.IsGameOn)
                return;


            if (current != null)
                HideElement(current);

            current = ElementFor(TurnService.Current);
            current.ShowAsSelected();

            VerifyNeutrals();
        }

        void OnPowerUsed()
        {
            // Only AI turns animate power use here.
            if (!FactionService.IsCurrentAI())
                return;

            var element = ElementFor(TurnService.Current);
            element.ShowPowerUsage();
        }

        void HideElement(FactionElement element)
        {
            element.ShowAsIdle();
        }

        void OnFactionLost(Faction faction)
        {
            var element = ElementFor(faction);
            element.ShowAsLost();
        }

        FactionElement ElementFor(Faction faction)
        {
            for (int i = 0; i < elements.Count; i++)
            {
                if (elements[i].faction == faction)
                    return elements[i];
            }

            // Thrown when no element in the list has the requested faction.
            throw new Exception("Can't find element for: " + faction);
        }

        void TurnOffNeutral()
        {
            ElementFor(Faction.Neutral).gameObject.SetActive(false);
        }

        void VerifyNeutrals()
        {
            // The neutral element is shown only if the map has a neutral faction and at least one
            // neutral unit remains.
            ElementFor(Faction.Neutral).gameObject.SetActive(MapService.NeutralFaction && UnitsService.CountUnits(Faction.Neutral) > 0);
        }

        public void ClearState()
        {
            TurnService.OnNextTurn -= OnNextTurn;
            FactionService.OnFactionLost -= OnFactionLost;
            RacesService.PowersManager.OnPowerUsed -= OnPowerUsed;
            TurnOffNeutral();
        }
    }
}
