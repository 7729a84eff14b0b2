/*
 * Play button of the pick screen, a LockableMB whose lock state controls both interactability and
 * its Enabled animation. Difficulty and hardcore picks only change animator parameters. Race picks
 * lock the button and show a progress text while a chosen race is not owned.
 */
using System.Collections.Generic;
using Rendania.Model;
using Rendania.View;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class PlayButton : LockableMB
    {
        public Animator animator;
        public Button button;
        public TextMeshProUGUI raceText;
        public GameObject raceTextContainer;

        public void DifficultyPicked(Difficulty difficulty)
        {
            // The trigger name is the enum member's name, so the animator needs one trigger for
            // each Difficulty value.
            animator.SetTrigger(difficulty.ToString());
        }

        public void HardcoreChanged(bool isEnabled)
        {
            animator.SetBool("Hardcore", isEnabled);
        }

        public void RacePicked(Race race)
        {
            SwitchRaceLock(race, PlayerStateService.RaceOwned(race));
        }

        void SwitchRaceLock(Race race, bool raceOwned)
        {
            // Locked exactly when the race is unowned, and the progress text container follows the
            // same condition.
            SwitchLock(this, !raceOwned);
            raceTextContainer.SetActive(!raceOwned);

            if (!raceOwned)
                SetRaceUnownedText(race);
        }

        void SetRaceUnownedText(Race race)
        {
            raceText.text = PlayerStateService.GetProgressDescriptionFor(race);
        }

        /// <summary>
        /// Mirrors IsLocked onto both the button and the animator's Enabled flag.
        /// </summary>
        override protected void ValidateLock()
        {
            var locked = IsLocked();

            button.interactable = !locked;
            animator.SetBool("Enabled", !locked);
        }

        public void RacesPicked(List<Race> races)
        {
            // Stops at the first unowned race, so the text describes that race. If every race is
            // owned, races[0] only serves to clear the lock, so the list must not be empty.
            foreach (var race in races)
            {
                if (!PlayerStateService.RaceOwned(race))
                {
                    SwitchRaceLock(race, false);
                    return;
                }
            }

            SwitchRaceLock(races[0], true);
        }
    }
}
