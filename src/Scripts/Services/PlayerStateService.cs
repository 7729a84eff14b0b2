/*
 * Keeps the player's stats, owned races, ranked-score bests and finished maps in an in-memory
 * PlayerState, and writes each changed part back under its own key in the Cognito dataset named by
 * setName. Loading waits for CognitoService, then reads all the parts, fills finished maps from a
 * stored count when none exist, adds debug unlocks in the editor and makes sure Devana is owned.
 * The nick is not cached and goes straight to the store on every call. Finishing a game updates
 * the stats and unlocks any race whose requirement is now met.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rendania.Model;
using UnityEngine;

/// <summary>
/// Key names for preference values; nothing in this file reads them.
/// </summary>
public static class Prefs {
  public static string MusicDisabled = "MusicDisabled";
  public static string SoundDisabled = "SoundDisabled";
  public static string Tutorial = "Tutorial";
  public static string FrameRate = "FrameRate";
  public static string LastRace = "LastRace";
}

namespace Rendania.Services {

  public class PlayerStateService : Service, IPlayerStateService {

    /// <summary>
    /// Dataset name shared by every value this service reads or writes; the other constants are
    /// keys within it.
    /// </summary>
    const string setName = "PlayerState";
    private const string stats = "stats";
    private const string races = "races";
    const string rankedScores = "rankedScores";
    const string nick = "nick";
    const string campaignProgress = "campaignProgress";
    private const string finishedMaps = "finishedMaps";

    PlayerState playerState;

    public Action OnCoinsChanged { get; set; }

    protected override List<IService> GetLoadingBlockers() {
      return new List<IService>() {
        Services.CognitoService
      };
    }

    /// <summary>
    /// playerState must be read first, because RestorePlayerState and the race calls that follow
    /// all use it.
    /// </summary>
    protected override void OnLoading(Action onLoaded) {
      playerState = ReadPlayerState();
      RestorePlayerState();
      SetDebugState();
      AddNewRace(Race.Devana);

      onLoaded();
    }

    /// <summary>
    /// Runs only in a development build inside the editor. There it unlocks the three other races
    /// and marks every campaign map finished, writing each change to the store.
    /// </summary>
    void SetDebugState() {
      if (!Settings.DevelopmentBuild || !Application.isEditor)
        return;

      AddNewRace(Race.Svarog);
      AddNewRace(Race.Nyja);
      AddNewRace(Race.Veles);

      foreach (MapsCollection chapter in Settings.CampaignChapters)
        foreach (MapModel map in chapter.maps)
          MapFinished(map.Hash);
    }

    #region Nick

    public bool HasNick() {
      return !string.IsNullOrEmpty(CognitoService.GetStringValue(setName, nick));
    }

    public string GetNick() {
      return CognitoService.GetStringValue(setName, nick);
    }

    public void SetNewNick(string newNick) {
      CognitoService.SetPrimitiveValue(setName, nick, newNick);
    }

    #endregion

    #region FinishedMaps

    /// <summary>
    /// Returns the stored list itself, not a copy, unlike GetOwnedRaces.
    /// </summary>
    public List<string> GetFinishedMaps() {
      return playerState.finishedMaps.list;
    }

    public void MapFinished(string finishedHash) {
      // A hash that is already present causes no write.
      if (playerState.finishedMaps.list.Contains(finishedHash))
        return;
      playerState.finishedMaps.list.Add(finishedHash);
      CognitoService.SetRefValue(setName, finishedMaps, playerState.finishedMaps);
    }

    #endregion

    #region Races

    public List<Race> GetOwnedRaces() {
      return new List<Race>(playerState.races.list);
    }

    public void AddNewRace(Race race) {
      if (RaceOwned(race))
        return;

      playerState.races.list.Add(race);
      CognitoService.SetRefValue(setName, races, playerState.races);
    }

    public bool RaceOwned(Race race) {
      return playerState.races.list.Contains(race);
    }

    #endregion

    #region RankedScores

    /// <summary>
    /// Returns null when no best exists for the hash.
    /// </summary>
    public RankedScoreState GetPersonalBestFor(string mapHash) {
      return playerState.rankedScores.list.Find(m => m.mapHash == mapHash);
    }

    /// <summary>
    /// Removing and then adding moves the new entry to the end of the list; the whole list is then
    /// saved.
    /// </summary>
    public void ReplaceRankedScore(RankedScoreState newScore, RankedScoreState oldScore) {
      playerState.rankedScores.list.Remove(oldScore);
      playerState.rankedScores.list.Add(newScore);
      SaveRankedScores();
    }

    public void SaveRankedScores() {
      CognitoService.SetRefValue(setName, rankedScores, playerState.rankedScores);
    }

    #endregion

    #region Requirements

    /// <summary>
    /// Stats are saved before CheckRaces runs, and each race it unlocks is saved separately through
    /// AddNewRace.
    /// </summary>
    public void GameFinished(bool playerWon, int powersUsed) {
      playerState.stats.gamesPlayed++;
      playerState.stats.gamesWon += playerWon ? 1 : 0;
      playerState.stats.powersUsed += powersUsed;
      SaveStats();
      CheckRaces();
    }

    private void SaveStats() {
      CognitoService.SetRefValue(setName, stats, playerState.stats);
    }



    private void CheckRaces() {
      CheckRequirement(Race.Svarog);
      CheckRequirement(Race.Nyja);
      CheckRequirement(Race.Veles);
    }

    private void CheckRequirement(Race race) {
      if (playerState.races.list.Contains(race))
        return;
      if (Completed(Settings.GetRequirementFor(race)))
        AddNewRace(race);
    }

    /// <summary>
    /// Example: a GamesWon requirement with count 5 is met once gamesWon reaches 5 or more.
    /// </summary>
    private bool Completed(RaceRequirement requirement) {
      return Progress(requirement) >= requirement.count;
    }

    private int Progress(RaceRequirement requirement) {
      switch (requirement.type) {
        case RaceRequirementType.GamesWon:
          return playerState.stats.gamesWon;
        case RaceRequirementType.GamesPlayed:
          return playerState.stats.gamesPlayed;
        case RaceRequirementType.PowersUsed:
          return playerState.stats.powersUsed;
        default:
          // Any requirement type not handled above throws, which also stops GameFinished after the
          // stats were already saved.
          throw new NotImplementedException(requirement.type.ToString());
      }
    }

    public string GetProgressDescriptionFor(Race race) {
      RaceRequirement requirement = Settings.GetRequirementFor(race);
      // Fills the {progress} and {count} placeholders of the requirement's description text, for
      // example with "3" and "5".
      return Services.TextsService.GetText(
        requirement.description,
        "progress", Progress(requirement).ToString(),
        "count", requirement.count.ToString()
      );
    }

    #endregion

    #region Restore

    /// <summary>
    /// Each missing part is replaced by a new empty object, so playerState's parts are not null
    /// after loading.
    /// </summary>
    PlayerState ReadPlayerState() {
      return new PlayerState() {
        stats = CognitoService.GetRefValue<Stats>(setName, stats) ?? new Stats(),
        races = CognitoService.GetRefValue<RacesList>(setName, races) ?? new RacesList(),
        rankedScores = CognitoService.GetRefValue<RankedScoreStatesList>(setName, rankedScores) ?? new RankedScoreStatesList(),
        finishedMaps = CognitoService.GetRefValue<StringsList>(setName, finishedMaps) ?? new StringsList()
      };
    }

    /// <summary>
    /// Failures are logged and swallowed, so loading still completes.
    /// </summary>
    private void RestorePlayerState() {
      try {
        RestoreTutorialProgress();

      } catch (Exception e) {
        Log.Info("Unable to restore player state!");
        Log.Exception(e);
      }
    }

    /// <summary>
    /// Runs only when no finished maps are recorded. The stored campaignProgress count marks that
    /// many leading maps of the first chapter as finished, capped at the chapter's size; for
    /// example, progress 3 marks maps 0, 1 and 2.
    /// </summary>
    private void RestoreTutorialProgress() {
      if (playerState.finishedMaps.list.Count > 0)
        return;

      int progress = CognitoService.GetIntValue(setName, campaignProgress);
      MapsCollection tutorials = Settings.CampaignChapters[0];
      for (int i = 0; i < progress && i < tutorials.maps.Count; i++)
        MapFinished(tutorials.maps[i].Hash);
    }
    #endregion
  }
}
