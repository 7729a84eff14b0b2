/*
 * Runs the faction-pick phase before an independent game starts. When the map is ready, it
 * attaches a FactionPicker to each actor's origin field and shows a banner for player 1. Each
 * click marks the faction, and FactionPicked assigns a race. It then either prompts the next
 * hot-seat player or, once the count of picked pickers reaches the number of human players,
 * removes the pickers, gives AI factions races and starts the game.
 */
using System.Collections.Generic;
using Rendania.Model;
using Rendania.Services;
using Rendania.View;
using UnityEngine;

namespace Rendania.Controller {
  [CreateAssetMenu(menuName = "Hex/Controller/Independent Game Manager")]
  public class IndependentGameManager : GameManager {
    public override void OnMapReady() {
      SetUpActors();
      Controller.CameraManager.ResetState();
      ShowInfoBanner();
      PrepareFactionPick();
    }

    public override void OnGameStart() {}
    public override void OnGameEnd() {}

    private void ShowInfoBanner() {
      ShowInfoBanner(1);
    }

    private void ShowInfoBanner(int pickingPlayer) {
      // In single player the banner text has no player number; in hot seat the number fills the
      // "player" placeholder.
      Controller.GameCanvas.infoBanner.Show(GetPickCapitalText(!Services.GamePlaySettingsService.MultiPlayer,
        pickingPlayer));
    }

    private string GetPickCapitalText(bool single, int pickingPlayer) {
      return single
        ? TextsService.GetText("Game/InfoBanner/Single_PickCapital")
        : TextsService.GetText("Game/InfoBanner/HotSeat_PickCapital", "player", pickingPlayer.ToString());
    }

    private void PrepareFactionPick() {
      foreach (ActorModel actor in MapModel.Actors) {
        FactionPicker picker = Services.MapService.GetField(actor.origin).GameObject.AddComponent<FactionPicker>();
        picker.SetUp(FactionPickerClicked);
      }
    }

    private void FactionPickerClicked(Faction faction, IField field) {
      Services.FactionService.SetAs(faction, true);
      FactionPicked(faction);
    }

    public void FactionPicked(Faction faction) {
      List<FactionPicker> pickers = MapModel.Actors.ConvertAll(a =>
        Services.MapService.GetField(a.origin).GameObject.GetComponent<FactionPicker>());
      // Example with two human players: when one picker is flagged as picked, race index 0 is used
      // and the banner asks for player 2. When two are flagged, index 1 is used and the count
      // equals HumanPlayers, which ends the phase.
      int alreadyPicked = pickers.FindAll(p => p.picked).Count;

      Services.RacesService.SetRace(faction, Services.GamePlaySettingsService.GetRaceFor(alreadyPicked - 1));

      if (alreadyPicked == Services.GamePlaySettingsService.HumanPlayers) {
        FactionPickingFinished(pickers);
      } else {
        ShowInfoBanner(alreadyPicked + 1);
      }
    }

    private void FactionPickingFinished(List<FactionPicker> factionPickers) {
      foreach (FactionPicker factionPicker in factionPickers) {
        factionPicker.CleanStateAndDestroy();
      }

      SetAIsRace();
      StartGame();
      Controller.GameCanvas.infoBanner.Hide();
    }

    private void SetAIsRace() {
      foreach (Faction faction in Services.FactionService.ActiveFactions) {
        if (Services.FactionService.AIControlled(faction)) {
          // Neutral gets Race.Neutral; every other AI faction gets a random race.
          Services.RacesService.SetRace(faction, faction != Faction.Neutral ? GetRandomRace() : Race.Neutral);
        }
      }
    }
  }
}
