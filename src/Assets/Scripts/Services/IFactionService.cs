/*
 * Declares faction bookkeeping: active factions, human or AI control, origin capitals, starting
 * counts, and reporting of a finished game or a lost faction.
 */
using System;
using System.Collections.Generic;

namespace Rendania.Services {
  public interface IFactionService : IService {

    /// <summary>
    /// The property is settable, so plain assignment replaces an earlier handler instead of adding
    /// to it.
    /// </summary>
    Action<Faction> OnFactionLost { get; set; }

    List<Faction> ActiveFactions { get; }

    void ClearActors();

    bool IsCurrentAI();

    bool AIControlled(Faction faction);

    bool IsOrigin(IField capital);

    void FinishGame(Faction winner);

    void FactionLost(Faction faction);
    
    void SetFaction(Faction faction, IField capital);

    void SetAs(Faction faction, bool isPlyer);

    int CountStartingFactions();

    IField GetOriginFor(Faction faction);

    List<Faction> GetHumanPlayers();

    Faction GetFirstHumanPlayer();
  }
}
