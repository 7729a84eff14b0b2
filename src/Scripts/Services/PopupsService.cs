/*
 * Creates popups by loading from Resources the prefab at the path PrefabAttribute gives for the
 * type and instantiating it. The popup is moved last among its siblings so it draws on top, and it
 * is tracked in activePopups until PopupClosed removes it.
 */
using System.Collections.Generic;
using Rendania.View;
using Rendania.View.Popups;

namespace Rendania.Services {

  public class PopupsService : Service, IPopupsService {

    List<Popup> activePopups = new List<Popup>();

    public void ShowGameResults(bool playerWon, Faction winner) {
      ShowPopup<GameResultsPopup>().Setup(playerWon, winner);
    }

    public void ShowGameMenu() {
      ShowPopup<GameMenuPopup>();
    }

    public void ShowMenuSettins() {
      ShowPopup<MenuPopup>();
    }

    T ShowPopup<T>() where T : Popup {
      var popup = CreatePopup<T>();
      popup.transform.SetAsLastSibling();
      activePopups.Add(popup);
      return popup;
    }

    T CreatePopup<T>() where T : Popup {
      T prefab = UnityEngine.Resources.Load<T>(PrefabAttribute.PrefabPath<T>());
      // Instantiated without a parent.
      return UnityEngine.Object.Instantiate(prefab);
    }

    public void PopupClosed(Popup popup) {
      activePopups.Remove(popup);
    }
  }
}
