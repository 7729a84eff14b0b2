/*
 * Registers the factions taking part in a match, records which ones the AI plays and where each
 * started, and decides when the game is over. SetFaction must be called once per actor: when the
 * count reaches the map's ActorsCount, ActiveFactions is sorted into the map's turn order. SetAs
 * then marks factions as AI or human, and AIControlled answers from that flag. FactionLost removes
 * a faction and checks for a result, which FinishGame reports to stats, analytics and a results
 * popup before stopping the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rendania.Services
{
    public class FactionService : Service, IFactionService
    {
        public Action<Faction> OnFactionLost { get; set; }
        public List<Faction> ActiveFactions { get; set; }


        /// <summary>
        /// Starting capital of each faction; Neutral gets no entry, because SetCapital returns
        /// early for it.
        /// </summary>
        private Dictionary<Faction, IField> origins =
            new Dictionary<Faction, IField>(new FactionComparer());
        /// <summary>
        /// True means the faction is AI-controlled; every registered faction starts as false, which
        /// reads as human, until SetAs changes it.
        /// </summary>
        private Dictionary<Faction, bool> actors =
            new Dictionary<Faction, bool>(new FactionComparer());


        public FactionService() : base()
        {
            ActiveFactions = new List<Faction>();
        }


        public void ClearActors()
        {
            origins.Clear();
            actors.Clear();
            ActiveFactions.Clear();
        }

        private void SetOrder()
        {
            // OrderBy is a stable sort, so factions with the same index in TurnsOrder keep the
            // order they were added in.
            ActiveFactions = ActiveFactions
				.OrderBy(f => Services.MapService.Model.TurnsOrder.IndexOf(f))
                .ToList();
        }


        public void SetFaction(Faction faction, IField capital)
        {
            actors[faction] = false;
            ActiveFactions.Add(faction);
            SetCapital(faction, capital);

            // Sorting waits until the last expected actor is registered; for example with
            // ActorsCount 3, the third SetFaction call triggers it.
            if (actors.Count == Services.MapService.Model.ActorsCount) SetOrder();
        }

        private void SetCapital(Faction faction, IField capital)
        {
            if (faction == Faction.Neutral) return;
            // The field is given to the faction before being stored as its origin.
            Services.MapService.GrantField(capital, faction);
            origins[faction] = capital;
        }

        public void SetAs(Faction faction, bool isPlayer)
        {
            actors[faction] = !isPlayer;
        }

        public bool AIControlled(Faction faction)
        {
            // Throws KeyNotFoundException for a faction that was never passed to SetFaction.
            return actors[faction];
        }

        public bool IsCurrentAI()
        {
            return AIControlled(Services.TurnService.Current);
        }

        public bool IsOrigin(IField capital)
        {
            // True only when the capital is the origin stored for its current owner; an owner with
            // no stored origin, such as Neutral, makes the lookup throw.
            return origins[capital.FactionMember.Faction] == capital;
        }

        public IField GetOriginFor(Faction faction)
        {
            return origins[faction];
        }

        public int CountStartingFactions()
        {
            // Number of factions with a stored origin plus one; two non-neutral factions give 3.
            return origins.Count + 1;
        }

        public void FactionLost(Faction faction)
        {
            ActiveFactions.Remove(faction);
            OnFactionLost.Call(faction);

            CheckForWinner();
        }

        private void CheckForWinner()
        {
            // On directed maps no result is decided here; FinishGame(Faction) must be called
            // instead.
            if (Services.MapService.IsDirected) return;

            var hasPlayers = ActiveFactions.Any(f => !actors[f]);
            if (!hasPlayers)
            {
                // With no human-controlled faction left the game ends as a loss with Neutral as
                // winner.
                FinishGame(false, Faction.Neutral);
            }
            else if (ActiveFactions.Count == 2)
            {
                // When two factions remain, the first of them in turn order is declared winner and
                // the game counts as a player win.
                FinishGame(true, ActiveFactions[0]);
            }
        }

        public void FinishGame(Faction winner)
        {
            // The game counts as a player win exactly when the winner is not AI-controlled.
            FinishGame(!AIControlled(winner), winner);
        }

        private void FinishGame(bool playerWon, Faction winner)
        {
            Services.GameStatsService.GameFinished(playerWon);
            Services.AnalyticsService.AnalyzeGameResult(playerWon);
            ShowGameResultsPopup(playerWon, winner);
            Services.Controller.StopGame();
        }

        private void ShowGameResultsPopup(bool playerWon, Faction winner)
        {
            Services.PopupsService.ShowGameResults(playerWon, winner);
        }

        public List<Faction> GetHumanPlayers()
        {
            var humans = new List<Faction>();
            foreach (var faction in actors.Keys)
            {
                if (!actors[faction])
                {
                    humans.Add(faction);
                }
            }

            return humans;
        }

        public Faction GetFirstHumanPlayer()
        {
            foreach (var faction in actors.Keys)
            {
                if (!actors[faction])
                {
                    return faction;
                }
            }

            // Reached only when no registered faction is human-controlled.
            throw new Exception("No human player found!");
        }
    }
}
