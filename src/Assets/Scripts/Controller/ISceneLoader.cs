/*
 * Declares the two scene switches, to the menu and to the game.
 */
namespace Rendania.Controller {
	public interface ISceneLoader {
		void ShowMenu();
		void ShowGame();
	}
}
