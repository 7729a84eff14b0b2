/*
 * Hot-seat version of the game-result popup. SetUp keeps only the hide callback, and CloseClicked
 * calls it before showing the menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Popups.GameResult
{
    public class HotSeatManager : GameResultManager
    {
        private Action hide;

        public override void SetUp(bool playerWon, Faction winner, Action hide)
        {
            this.hide = hide;
        }


        public override string GetResultText(bool playerWon, Faction winner)
        {
            // On a win, the winner's translated faction name is passed under the key "faction".
            // The loss text takes no arguments.
            return playerWon ? GetText("Screens/GameResults/HotSeat_PlayerWon", new string[] { "faction", FactionExtension.Translate(winner) }) : GetText("Screens/GameResults/HotSeat_PlayerLost");
        }

        public override void CloseClicked()
        {
            hide();
            Controller.ShowMenu();
        }
    }
}
