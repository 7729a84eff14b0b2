/*
 * Displays one faction in the factions bar. Setup hides the element when its faction is not
 * active. Otherwise it fills in the faction flag and the power icon of the faction's race. The
 * remaining methods only fire animator triggers for selection, idle, loss and power use.
 */
using Rendania.Model;
using Rendania.Services;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class FactionElement : HexMB
    {
        public Faction faction;

        public Animator animator;

        public Image icon;

        public Image powerIcon;

        public void Setup()
        {
            if (!FactionService.ActiveFactions.Contains(faction))
            {
                SetActive(false);
                return;
            }

            icon.sprite = AssetsReferences.GetFlagFor(faction);
            // The power icon is chosen by race, so factions that share a race show the same icon.
            powerIcon.sprite = AssetsReferences.GetPowerIconFor(RacesService.GetRace(faction));
            SetActive(true);
        }

        public void ShowAsSelected()
        {
            animator.SetTrigger("Picked");
        }

        public void ShowAsIdle()
        {
            animator.SetTrigger("Unpicked");
        }

        public void ShowAsLost()
        {
            animator.SetTrigger("Lost");
        }

        public void ShowPowerUsage()
        {
            animator.SetTrigger("Power");
        }
    }
}
