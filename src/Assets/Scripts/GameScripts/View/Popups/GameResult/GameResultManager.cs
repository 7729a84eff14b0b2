using System;

namespace Rendania.View.Popups.GameResult
{
    // The part of the result popup that belongs to one kind of game (GameResultsPopup picks it).
    public abstract class GameResultManager : HexMB
    {
        // hide closes the popup that holds the manager.
        public abstract void SetUp(bool playerWon, Faction winner, Action hide);

        public abstract string GetResultText(bool playerWon, Faction winner);

        public abstract void CloseClicked();
    }
}
