/*
 * Single-player version of the game-result popup. It keeps only the hide callback, picks the
 * single-player win or loss text, and on close hides the popup before showing the menu.
 */
using System;
using UnityEngine;

namespace Rendania.View.Popups.GameResult
{
    public class RandomManager : GameResultManager
    {
        private Action hide;

        public override void SetUp(bool playerWon, Faction winner, Action hide)
        {
            this.hide = hide;
        }


        public override string GetResultText(bool playerWon, Faction winner)
        {
            return playerWon ? GetText("Screens/GameResults/Single_PlayerWon")
                    : GetText("Screens/GameResults/Single_PlayerLost");
        }

        public override void CloseClicked()
        {
            hide();
            Controller.ShowMenu();
        }
    }
}
