/*
 * Binds one campaign map to a button that loads that map and opens the game. Setup stores the
 * model for the click handler. The button is enabled only for playable maps, and the checkmark is
 * shown only for finished ones.
 */
using Rendania;
using Rendania.Model;
using Rendania.Services;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class CampaignSlot : HexMB
    {
        public Button button;
        public TextMeshProUGUI text;
        public Image checkmark;

        MapModel mapModel;

        public void Setup(MapModel mapModel)
        {
            this.mapModel = mapModel;
            SetupButton(mapModel);
            SetupText(mapModel);
            SetupState(mapModel);
        }

        void SetupButton(MapModel mapModel)
        {
            AddButtonEvent(button, OnClick, true);
        }

        void OnClick()
        {
            MapService.SetMapRequest(mapModel);
            Controller.ShowGame();
        }

        void SetupText(MapModel mapModel)
        {
            text.text = TextsService.GetText(mapModel.DisplayName);
        }

        void SetupState(MapModel mapModel)
        {
            button.interactable = CampaignService.IsMapPlayable(mapModel);
            checkmark.enabled = CampaignService.IsMapFinished(mapModel);
        }

    }
}
