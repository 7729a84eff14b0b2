/*
 * Cycles turns through the active factions in list order and counts rounds. Finishing a turn
 * spawns city units for the faction, disables its units, picks the next faction and schedules the
 * next turn after a settings delay. If the service is locked at that moment, the start waits until
 * the lock is released. A new turn shows the turn change, and one frame after the camera is placed
 * it enables the faction's units and raises the turn events. It then ends the turn at once for a
 * faction with no units, or hands control to the AI. Each used unit counts as a move, and the turn
 * ends at the move limit or when no unused units remain.
 */
using System;
using UniRx;
using UnityEngine;

namespace Rendania.Services
{
    public class TurnService : LockableService, ITurnService
    {
        private int currentMoves;
        private Faction prev;
        private bool isTurnEndLocked;

        public Faction Current { get; private set; }
        public Action OnNextTurn { get; set; }
        public Action<Faction, Faction> FullOnNextTurn { get; set; }
        public int TurnCount { get; private set; }

        public override void OnGameStart()
        {
            TurnCount = 1;
            currentMoves = 0;
            prev = Faction.None;
            // The first active faction opens the game, with None as the previous faction.
            Current = Services.FactionService.ActiveFactions[0];
            Services.GamePlayService.ShowNewTurn(prev, Current, CameraPlacedForNewTurn);
        }

        public override void OnGameEnd()
        {
            Current = Faction.None;
            // Cancels any pending delayed turn start so that it cannot fire after the game has
            // ended.
            Services.AsynchService.StopExecution(StartNextTurn);
        }

        public bool IsMyTurn(Faction faction)
        {
            return faction == Current;
        }

        public void FinishTurn()
        {
            Services.CitiesService.SpawnUnitsFor(Current);
            Services.UnitsService.DisableUnits(Current);

            prev = Current;
            // The round counter advances when the Neutral faction finishes its turn.
            if (prev == Faction.Neutral) TurnCount++;

            Current = GetNextFaction();

            currentMoves = 0;
            Services.AsynchService.ExecuteAfter(StartNextTurn, Settings.NextTurnDelay);
        }

        private void StartNextTurn()
        {
            // While locked, the start is remembered in a flag, and ValidateLock runs it once the
            // lock is released.
            if (IsLocked())
            {
                Log.Info("Turn is locked! Waiting do release.");
                isTurnEndLocked = true;
                return;
            }

            Services.GamePlayService.ShowNewTurn(prev, Current, CameraPlacedForNewTurn);
        }

        private void CameraPlacedForNewTurn()
        {
            // NextTurn runs one frame after the camera is in place.
            Services.RXService.TimerFrame(1).Subscribe(l => NextTurn());
        }

        private void NextTurn()
        {
            Services.UnitsService.EnableUnits(Current);
            NextTurnEvent(prev, Current);

            // A faction without units ends its turn immediately and play passes to the next
            // faction.
            if (Services.UnitsService.GetAllUnits(Current).Count == 0)
            {
                FinishTurn();
                return;
            }

            if (Services.FactionService.AIControlled(Current))
            {
                Services.AIService.ExecuteTurn(Current);
            }
        }

        private void NextTurnEvent(Faction prev, Faction current)
        {
            Services.DirectorService.Blackboard.SetValue(BlackboardValues.TurnCount, TurnCount.ToString());
            OnNextTurn?.Invoke();
            FullOnNextTurn?.Invoke(prev, current);
        }

        private Faction GetNextFaction()
        {
            var active = Services.FactionService.ActiveFactions;
            var cur = active.IndexOf(Current);
            // Wraps around to the start of the list: with 3 active factions and the current one at
            // index 2, the next is at index 0. A current faction missing from the list gives index
            // -1, so play also passes to index 0.
            return active[cur < active.Count - 1 ? cur + 1 : 0];
        }

        public void UnitUsed(Faction faction)
        {
            // Moves reported after the game has ended, when Current is None, are ignored.
            if (Current == Faction.None) return;

            if (faction != Current)
            {
                Log.Error($"Registering move for: {faction}, while current is: {Current}");
                return;
            }

            currentMoves++;

            if (currentMoves >= GetMaxMoves() || Services.UnitsService.CountUnusedUnits(faction) <= 0)
            {
                FinishTurn();
            }
        }

        public int MovesLeft()
        {
            // The moves left are capped by the number of unused units, since each move uses up one
            // unit.
            return Mathf.Min(GetMaxMoves() - currentMoves, Services.UnitsService.CountUnusedUnits(Current));
        }

        /// <summary>
        /// Eliminated factions give the survivors extra moves. Example: 3 base moves, 1 per lost
        /// player, 4 starting factions and 3 still active gives 4 moves.
        /// </summary>
        private int GetMaxMoves()
        {
            return Settings.BaseMoves +
                   Settings.MovesPerLostPlayer * (Services.FactionService.CountStartingFactions() -
                                                  Services.FactionService.ActiveFactions.Count);
        }

        protected override void ValidateLock()
        {
            if (isTurnEndLocked && !IsLocked())
            {
                isTurnEndLocked = false;
                StartNextTurn();
            }
        }
    }
}
