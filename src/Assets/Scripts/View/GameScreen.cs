using Rendania.Model;
using Rendania.Services;
using Rendania.View;
using Rendania.View.Popups;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the in-game HUD and registers itself as Controller.GameCanvas in Awake. GameStarted sets
/// up the next-turn button, power button and factions bar and shows the HUD. GameEnded clears their
/// state, along with the UI arrow, and hides the HUD. The random-map button is offered only before
/// a game starts, and only on maps that are neither ranked nor campaign.
/// </summary>
public class GameScreen : HexMB
{
    public Canvas canvas;

    public Button randomButton;

    public Button gameMenuButton;

    public RacesPowerButton powerButton;

    public InfoBanner infoBanner;

    public FactionsBar factionsBar;

    public NextTurnButton nextTurnButton;
    public GoalsButton goalsButton;

    public DirectoryPopup directoryPopup;
    public GoalsPopup goalsPopup;

    public InputBlocker inputBlocker;

    public UIArrow uiArrow;

    public Animator animator;

    public void Awake() {
        Controller.GameCanvas = this;
        SetupCanvas();
        SetupButtons();
    }

    void SetupCanvas()
    {
        // Renders through the main camera at plane distance 1 on the WorldUI sorting layer.
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.worldCamera = Controller.MainCamera;
        canvas.sortingLayerName = "WorldUI";
        canvas.planeDistance = 1;
    }

    void SetupButtons()
    {
        gameMenuButton.onClick.AddListener(ShowGameMenu);
        randomButton.onClick.AddListener(RandomMap);
        randomButton.gameObject.SetActive(ShouldRandomBeEnabled());
    }

    void ShowGameMenu()
    {
        PopupsService.ShowGameMenu();
    }

    void RandomMap()
    {
        // Cools down the random button for 0.5 s, stops the running game, then generates a map
        // from a new random seed. Random.Range with ints excludes int.MaxValue.
        CoolDownButtons();
        Controller.StopGame();
        MapService.SetRandomMapRequest(UnityEngine.Random.Range(0, int.MaxValue));
        MapService.GenerateMap();
    }

    public void GameStarted()
    {
        // Random map generation is unavailable once play begins.
        randomButton.gameObject.SetActive(false);
        powerButton.SetInteractable(true);
        nextTurnButton.Setup();
        powerButton.Setup();
        factionsBar.Setup();
        animator.SetBool("Show", true);
    }

    public void GameEnded()
    {
        nextTurnButton.ClearState();
        powerButton.ClearState();
        factionsBar.ClearState();
        uiArrow.ClearState();
        animator.SetBool("Show", false);
    }

    void CoolDownButtons()
    {
        CoolDownButtons(.5f, randomButton);
    }

    bool ShouldRandomBeEnabled()
    {
        return !MapService.IsRankedMap && !MapService.IsCampaignMap;
    }
}
