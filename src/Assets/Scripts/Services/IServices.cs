/*
 * Declares the registry that creates the game services, drives their shared lifecycle, and exposes
 * each one through its interface. CreateServices takes the controller and the parent Transforms
 * for units, fields and effects. Init reports completion through a callback. MapReady, GameStart,
 * GameEnd and SceneChange pair with the settable OnMapReady, OnGameStart, OnGameEnd and
 * OnSceneChange actions. Most exposed services extend IService, whose hook methods share these
 * names.
 */
using System;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.Services {
  public interface IServices {
    void CreateServices(IController controller, Transform unitsParent, Transform fieldsParent, Transform effectsParent);

    void Init(Action onComplete);

    void MapReady();

    void GameStart();

    void GameEnd();

    void SceneChange();

    void Destroy();

    /// <summary>
    /// These Action properties are settable, so assigning with = replaces any earlier handler,
    /// while += combines handlers through get and set.
    /// </summary>
    Action OnMapReady { get; set; }

    Action OnGameStart { get; set; }

    Action OnGameEnd { get; set; }

    Action OnSceneChange { get; set; }

    /// <summary>
    /// Controller returns the IController passed to CreateServices.
    /// </summary>
    IController Controller { get; }

    ITimeService TimeService { get; }

    IRXService RXService { get; }

    IAssetsService AssetsService { get; }

    ICognitoService CognitoService { get; }

    IPathFindingService PathFindingService { get; }

    ISelectorService SelectorService { get; }

    IMapService MapService { get; }

    IUnitsService UnitsService { get; }

    ICitiesService CitiesService { get; }

    IFactionService FactionService { get; }

    ITurnService TurnService { get; }

    IAIService AIService { get; }

    IPrefabsService PrefabsService { get; }

    IMoraleService MoraleService { get; }

    IPopupsService PopupsService { get; }

    IGamePlayService GamePlayService { get; }

    IRacesService RacesService { get; }

    IPlayerStateService PlayerStateService { get; }

    IPowerUpsService PowerUpsService { get; }

    IGamePlaySettingsService GamePlaySettingsService { get; }

    ITextsService TextsService { get; }

    IUnitsPoolService UnitsPoolService { get; }
    
    IEffectsPoolService EffectsPoolService { get; }

    IEdgeGeneratorService EdgeGeneratorService { get; }

    INeutralFactionService NeutralFactionService { get; }

    IAsynchService AsynchService { get; }

    IToolTipsService ToolTipsService { get; }

    IAnalyticsService AnalyticsService { get; }

    IGameStatsService GameStatsService { get; }

    IDatabaseService DatabaseService { get; }

    IRankingService RankingService { get; }

    IPrefsService PrefsService { get; }

    ITutorialsService TutorialsService { get; }

    IStorageService StorageService { get; }
    IErrorHandlerService ErrorHandlerService { get; }

    IDirectorService DirectorService { get; }
    
    IDirectoryPopupService DirectoryPopupService { get; }

    IMapModelService MapModelService { get; }

    IGoalsService GoalsService { get; }

    ICampaignService CampaignService { get; }
  }
}
