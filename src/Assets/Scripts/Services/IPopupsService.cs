/*
 * Declares showing results, game menu and settings, plus popup close reporting.
 */
using UnityEngine;

namespace Rendania.Services {
  public interface IPopupsService : IService {

    void PopupClosed(Popup popup);

    void ShowGameResults(bool playerWon, Faction winner);

    void ShowGameMenu();

    void ShowMenuSettins();
  }
}
