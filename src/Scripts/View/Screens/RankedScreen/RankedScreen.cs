/*
 * Ranked mode screen: season buttons, map slots that show up to slots.Length maps of the picked
 * season, a ranking window for the picked map, and a play button shown only after a map is picked.
 * Awake wires seasons and buttons once. OnEnable picks the last season button, and OnDisable
 * clears the map choice. Picking a season unpicks the previous season button and refills the
 * slots. Picking a map swaps the description panel for the ranking, shows Play and plays a sound.
 */
using Rendania.Controller;
using Rendania.Model;
using Rendania.View.Screens;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class RankedScreen : ScreenController
    {
        public Button backButton;
        public Button playButton;
        public SeasonButton[] seasonButtons;
        public Screens.RankedScreen.RankedMapSlot[] slots;
        public Screens.RankedScreen.RankingWindow ranking;
        public GameObject descPanel;

        MapModel pickedMap;
        MapsCollection pickedSeason;

        public void Awake()
        {
            SetUpSeasons();
            SetUpButtons();
            SwitchPlay(false);
        }

        public void OnEnable()
        {
            // Targets the last entry of Settings.RankedSeason, for example index 2 when there are
            // three seasons.
            seasonButtons[Settings.RankedSeason.Count - 1].Pick();
        }

        public void OnDisable()
        {
            // Only the map choice is cleared, and pickedSeason stays set while the screen is
            // hidden.
            pickedMap = null;
            SwitchPlay(false);
        }

        void SetUpSeasons()
        {
            for (int i = 0; i < Settings.RankedSeason.Count; i++)
            {
                seasonButtons[i].SetUp(Settings.RankedSeason[i], SeasonPicked);
            }
        }

        void SetUpMaps(MapsCollection season)
        {
            for (int i = 0; i < slots.Length; i++)
            {
                // Every slot is hidden first, because RankedMapSlot.Setup reactivates only the
                // slots that receive a map. Maps past slots.Length are not shown, and a map hidden
                // for being in development leaves its slot empty instead of shifting later maps
                // up.
                slots[i].SetActive(false);
            }

            for (int i = 0; i < season.maps.Count; i++)
            {
                if (i < slots.Length)
                {
                    if (ShouldShowMap(season.maps[i]))
                    {
                        slots[i].Setup(season.maps[i], MapPicked);
                    }
                }
            }
        }

        bool ShouldShowMap(MapModel mapModel)
        {
            return mapModel.inDevelopment == false || Settings.DevelopmentBuild;
        }

        void MapPicked(MapModel mapModel)
        {
            // Picking the same map again is ignored, so the ranking is not reloaded and the sound
            // does not repeat.
            if (mapModel == pickedMap) return;

            pickedMap = mapModel;

            SwitchPannels(true);
            ranking.Show(mapModel);
            SwitchPlay(true);
            PlayPickSound();
        }

        void SeasonPicked(MapsCollection season)
        {
            if (season == pickedSeason) return;

            if (pickedSeason != null)
            {
                // The button is found by the season's index in Settings.RankedSeason, which
                // matches because SetUpSeasons pairs seasonButtons[i] with season i.
                seasonButtons[Settings.RankedSeason.IndexOf(pickedSeason)].Unpick();
            }

            pickedSeason = season;
            SetUpMaps(pickedSeason);
        }

        void SetUpButtons()
        {
            backButton.onClick.AddListener(screensManger.ShowMenu);
            // Play opens the single-player pick screen. By then the picked map has already been
            // stored as the map request by RankedMapSlot.
            playButton.onClick.AddListener(screensManger.ShowSinglePickScreen);
        }

        void OnPlayClicked()
        {
            if (MapService.Model.ActorsCount > 0)
            {
                Controller.ShowGame();
            }
            else
            {
                screensManger.ShowSinglePickScreen();
            }
        }

        void SwitchPlay(bool active) => playButton.gameObject.SetActive(active);

        void SwitchPannels(bool rankingActive)
        {
            ranking.gameObject.SetActive(rankingActive);
            // The ranking window and the description panel are always shown one at a time.
            descPanel.SetActive(rankingActive == false);
        }

        void PlayPickSound()
        {
            SoundsManager.PlaySoundEffect(SoundReferences.GetRankedMapSlotSound());
        }
    }
}
