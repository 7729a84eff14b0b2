/*
 * One map entry on the ranked screen. It shows the name, miniature, player count and size, and
 * lets the player pick the map. A map is available when it does not restrict races or when its
 * required race is owned. Unavailable maps show the locked text, and their button is not
 * interactable. Clicking stores the map as the map request before calling the screen's handler.
 */
using Rendania.Model;
using Rendania.Services;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Screens.RankedScreen
{
    public class RankedMapSlot : HexMB
    {
        public Button button;
        public Image mapMiniature;
        public TextMeshProUGUI players;
        public TextMeshProUGUI mapName;
        public TextMeshProUGUI raceLocked;
        public TextMeshProUGUI sizeText;

        MapModel map;

        public void Setup(MapModel map, System.Action<MapModel> onClick)
        {
            this.map = map;

            SetupMap();
            SetupButton(onClick);
            SetupLockedText();

            gameObject.SetActive(true);
        }

        public void SetupMap()
        {
            mapName.text = TextsService.GetText(map.DisplayName);
            mapMiniature.sprite = map.Miniature;
            players.text = CalculatePlayers().ToString();
            sizeText.text = map.MapSize.ToString();
        }

        int CalculatePlayers() => map.ActorsCount;

        void SetupButton(System.Action<MapModel> onClick)
        {
            // Listeners are cleared first because slots are reused across seasons. Without this,
            // one click would also fire the handlers of maps shown earlier.
            button.onClick.RemoveAllListeners();
            button.interactable = Available();
            button.onClick.AddListener(() =>
            {
                // The request is set before onClick, so the handler runs with this map already
                // requested.
                MapService.SetMapRequest(map);
                onClick(map);
            });
        }

        void SetupLockedText()
        {
            raceLocked.gameObject.SetActive(!Available());
        }

        bool Available()
        {
            return MapModelService.RacesRestrictedFor(map) == false || PlayerStateService.RaceOwned(MapModelService.PlayersRaceFor(map));
        }
    }
}
