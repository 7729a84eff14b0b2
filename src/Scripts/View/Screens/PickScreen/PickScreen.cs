/*
 * Screen where players choose race, difficulty and hardcore before a game, in either single-player
 * or hot-seat mode. OnEnable chooses the middle panel from the multiplayer setting, then sets up
 * the panel, the race picker and the difficulty picker. Their setup calls come back through
 * RacePicked, DifficultyPicked and HardcoreChanged to the panel and the play button. Play copies
 * the chosen races and difficulty into the gameplay settings and starts the game.
 */
using Rendania.Controller;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    [Prefab("Prefabs/Screens/PickScreen")]
    public class PickScreen : ScreenController
    {
        public TextMeshProUGUI playButtonText;
        public PlayButton playButton;
        public Button backButton;
        public RacePicker racePicker;
        public DifficultyPicker difficultyPicker;
        public MiddlePannelSingle middlePannelSingle;
        public MiddlePannelHotSeat middlePannelHotSeat;
        MiddlePannel middlePannel;

        public void OnEnable()
        {
            middlePannel = GetMiddlePannel();
            // The panel goes first, because RacePicker.Setup picks a default race, which calls
            // RacePicked and so needs middlePannel to be set.
            middlePannel.Setup(this);

            racePicker.Setup(this);
            difficultyPicker.Setup(this);
            RefreshButtonListner(backButton, Back);
            RefreshButtonListner(playButton.button, Play);
        }

        MiddlePannel GetMiddlePannel()
        {
            if (GamePlaySettingsService.MultiPlayer)
            {
                middlePannelSingle.SetActive(false);
                middlePannelHotSeat.SetActive(true);
                return middlePannelHotSeat;
            }
            else
            {
                middlePannelHotSeat.SetActive(false);
                middlePannelSingle.SetActive(true);
                // The hot-seat panel locks the play button with itself as the key and is inactive
                // in single mode, so its lock is released here to keep an earlier hot-seat lock
                // from disabling Play.
                playButton.Release(middlePannelHotSeat);
                return middlePannelSingle;
            }
        }

        public void RacePicked(Race race)
        {
            middlePannel.RacePicked(race);
        }

        public void DifficultyPicked(Difficulty difficulty)
        {
            playButton.DifficultyPicked(difficulty);
        }

        public void HardcoreChanged(bool isEnabled)
        {
            playButton.HardcoreChanged(isEnabled);
        }

        void Back() => screensManger.ShowMenu();

        void Play()
        {
            var races = middlePannel.GetRaces();
            // HumanPlayers equals the number of races: one in single mode, or the active slot
            // count in hot seat. Race i is assigned to player index i.
            GamePlaySettingsService.HumanPlayers = races.Count;
            GamePlaySettingsService.Difficulty = difficultyPicker.GetPickedDifficulty();


            for (int i = 0; i < races.Count; i++)
            {
                GamePlaySettingsService.SetRaceFor(i, races[i]);
            }

            Controller.ShowGame();
        }
    }
}
