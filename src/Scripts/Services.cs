/*
 * Builds the game's services in a fixed order, keeps them in one list, starts loading them through
 * ServicesLoader and broadcasts lifecycle events to each of them. CreateServices has to run before
 * Init or any broadcast, because until then the list is empty and every service property is null.
 * Each broadcast reaches the services in creation order before the matching public Action hook
 * fires.
 */
using System;
using System.Collections.Generic;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.Services {

  public class Services : IServices {

    /// <summary>
    /// Holds every created service in creation order; loading and all broadcasts go through this
    /// list.
    /// </summary>
    readonly List<IService> allServices = new List<IService>();

    /// <summary>
    /// Optional external listeners, invoked after all services have handled the event; a null hook
    /// is skipped.
    /// </summary>
    public Action OnMapReady {get;set;}
    public Action OnGameStart {get;set;}
    public Action OnGameEnd {get;set;}
    public Action OnSceneChange {get;set;}

    /// <summary>
    /// Set at the start of CreateServices; Serviceable subclasses reach the controller through
    /// MainController.Instance rather than through this property.
    /// </summary>
    public IController Controller { get; private set; }

    // Services

    public ITimeService TimeService { get; private set; }

    public IRXService RXService { get; private set; }

    public IAssetsService AssetsService { get; private set; }

    public ICognitoService CognitoService {get; private set;}

    public IPathFindingService PathFindingService { get; private set; }

    public ISelectorService SelectorService { get; private set; }

    public IMapService MapService { get; private set; }

    public IUnitsService UnitsService { get; private set; }

    public ICitiesService CitiesService { get; private set; }

    public IFactionService FactionService { get; private set; }

    public ITurnService TurnService { get; private set; }

    public IAIService AIService { get; private set; }

    public IPrefabsService PrefabsService { get; private set; }

    public IMoraleService MoraleService { get; private set; }

    public IPopupsService PopupsService { get; private set; }

    public IGamePlayService GamePlayService { get; private set; }

    public IRacesService RacesService { get; private set; }

    public IPlayerStateService PlayerStateService { get; private set; }

    public IPowerUpsService PowerUpsService { get; private set; }

    public IGamePlaySettingsService GamePlaySettingsService { get; private set; }

    public ITextsService TextsService { get; private set; }

    public IUnitsPoolService UnitsPoolService { get; private set; }

    public IEffectsPoolService EffectsPoolService { get; private set; }

    public IEdgeGeneratorService EdgeGeneratorService { get; private set; }

    public INeutralFactionService NeutralFactionService { get; private set; }

    public IAsynchService AsynchService { get; private set; }

    public IToolTipsService ToolTipsService { get; private set; }

    public IAnalyticsService AnalyticsService { get; private set; }

    public IGameStatsService GameStatsService { get; private set; }

    public IDatabaseService DatabaseService { get; private set; }

    public IRankingService RankingService { get; private set; }

    public IPrefsService PrefsService { get; private set; }

    public ITutorialsService TutorialsService { get; private set; }

    public IStorageService StorageService { get; private set; }
    /// <summary>
    /// The services from StorageService on are created at the end of CreateServices, so they are
    /// notified last in every broadcast.
    /// </summary>
    public IErrorHandlerService ErrorHandlerService { get; private set; }
    public IDirectorService DirectorService { get; private set; }
    public IDirectoryPopupService DirectoryPopupService { get; private set; }
    public IMapModelService MapModelService { get; private set; }
    public IGoalsService GoalsService { get; private set; }
    public ICampaignService CampaignService { get; private set; }

    /// <summary>
    /// This is the only place the service properties are assigned. Each service is constructed and
    /// appended to allServices right away, so list order follows the order of these statements, not
    /// the order of the property declarations. The three transforms go to MapService,
    /// UnitsPoolService and EffectsPoolService.
    /// </summary>
    public void CreateServices(IController controller, Transform unitsParent, Transform fieldsParent, Transform effectsParent) {
      Controller = controller;

      // Service.InitThis reads Services.TimeService whenever a service starts loading, so this
      // must be set before Init.
      TimeService = new TimeService();
      allServices.Add(TimeService);

      RXService = new RXService();
      allServices.Add(RXService);

      AssetsService = new AssetsService();
      allServices.Add(AssetsService);

      // PlayerStateService and StorageService list CognitoService as a loading blocker, so they
      // finish loading only after it does.
      CognitoService = new CognitoService();
      allServices.Add(CognitoService);

      PathFindingService = new PathFindingService();
      allServices.Add(PathFindingService);

      SelectorService = new SelectorService();
      allServices.Add(SelectorService);

      MapService = new MapService(fieldsParent);
      allServices.Add(MapService);

      UnitsService = new UnitsService();
      allServices.Add(UnitsService);

      CitiesService = new CitiesService();
      allServices.Add(CitiesService);

      FactionService = new FactionService();
      allServices.Add(FactionService);

      TurnService = new TurnService();
      allServices.Add(TurnService);

      AIService = new AIService();
      allServices.Add(AIService);

      PrefabsService = new PrefabsService();
      allServices.Add(PrefabsService);

      MoraleService = new MoraleService();
      allServices.Add(MoraleService);

      PopupsService = new PopupsService();
      allServices.Add(PopupsService);

      GamePlayService = new GamePlayService();
      allServices.Add(GamePlayService);

      RacesService = new RacesService();
      allServices.Add(RacesService);

      // Loads after CognitoService; RankingService reads and replaces personal bests through it.
      PlayerStateService = new PlayerStateService();
      allServices.Add(PlayerStateService);

      PowerUpsService = new PowerUpsService();
      allServices.Add(PowerUpsService);

      GamePlaySettingsService = new GamePlaySettingsService();
      allServices.Add(GamePlaySettingsService);

      TextsService = new TextsService();
      allServices.Add(TextsService);

      UnitsPoolService = new UnitsPoolService(unitsParent);
      allServices.Add(UnitsPoolService);

      EffectsPoolService = new EffectsPoolService(effectsParent);
      allServices.Add(EffectsPoolService);

      TutorialsService = new TutorialsService();
      allServices.Add(TutorialsService);

      EdgeGeneratorService = new EdgeGeneratorService();
      allServices.Add(EdgeGeneratorService);

      NeutralFactionService = new NeutralFactionService();
      allServices.Add(NeutralFactionService);

      AsynchService = new AsynchService();
      allServices.Add(AsynchService);

      ToolTipsService = new ToolTipsService();
      allServices.Add(ToolTipsService);

      // GameStatsService is created before AnalyticsService, the reverse of their declaration
      // order above, so it comes first in broadcasts.
      GameStatsService = new GameStatsService();
      allServices.Add(GameStatsService);

      AnalyticsService = new AnalyticsService();
      allServices.Add(AnalyticsService);

      DatabaseService = new DatabaseService();
      allServices.Add(DatabaseService);

      // The constructor only fills the offset table; DatabaseService and PlayerStateService are
      // used later, when its methods are called.
      RankingService = new RankingService();
      allServices.Add(RankingService);

      PrefsService = new PrefsService();
      allServices.Add(PrefsService);

      StorageService = new StorageService();
      allServices.Add(StorageService);

      ErrorHandlerService = new ErrorHandlerService();
      allServices.Add(ErrorHandlerService);

      DirectorService = new DirectorService();
      allServices.Add(DirectorService);

      DirectoryPopupService = new DirectoryPopupService();
      allServices.Add(DirectoryPopupService);

      MapModelService = new MapModelService();
      allServices.Add(MapModelService);

      GoalsService = new GoalsService();
      allServices.Add(GoalsService);

      CampaignService = new CampaignService();
      allServices.Add(CampaignService);
    }

    /// <summary>
    /// Hands the whole list to ServicesLoader together with onComplete. Each Service subclass still
    /// defers its own loading in Load until the blockers it declares are loaded.
    /// </summary>
    public void Init(Action onComplete) {
      new ServicesLoader(allServices, onComplete).Load();
    }

    /// <summary>
    /// Runs every service's OnMapReady in list order, then the optional hook.
    /// </summary>
    public void MapReady() {
      allServices.ForEach(s => s.OnMapReady());
      OnMapReady?.Invoke();
    }

    /// <summary>
    /// Listeners on OnGameStart run only after every service's OnGameStart has returned.
    /// </summary>
    public void GameStart() {
      allServices.ForEach(s => s.OnGameStart());
      OnGameStart?.Invoke();
    }

    /// <summary>
    /// Same pattern as MapReady, for the end of a game.
    /// </summary>
    public void GameEnd() {
      allServices.ForEach(s => s.OnGameEnd());
      OnGameEnd?.Invoke();
    }

    public void SceneChange() {
      allServices.ForEach(s => s.OnSceneChange());
      OnSceneChange?.Invoke();
    }

    /// <summary>
    /// Unlike the other broadcasts, this has no public hook; only the services are notified.
    /// </summary>
    public void Destroy() {
      allServices.ForEach(s => s.OnDestroy());
    }

  }
}
