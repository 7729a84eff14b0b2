/*
 * Builds the AI pipeline, with all parts sharing the same Services, and exposes turn start, stop
 * and resume. Execution stays locked until the map is ready.
 */
using Rendania.AI.Actions;

namespace Rendania.Services.AI {
  public class AIService : Service, IAIService {
    private readonly AIExecutor executor;

    public AIService() {
      executor = new AIExecutor(Services,
        new AIDataColector(Services),
        new AIPowerAnalyzer(Services),
        new AIMoveAnalyzer(Services),
        new AIActionExecutor(Services));
    }

    public override void OnMapReady() => executor.ReleaseExecution();

    public void ExecuteTurn(Faction faction) => executor.ExecuteTurn(faction);
    public void StopExecution() => executor.LockExecution();

    public void ResumeExecution() {
      executor.ReleaseExecution();
      // Resuming restarts the loop for whichever faction's turn it is, resetting the step count.
      executor.ExecuteTurn(Services.TurnService.Current);
    }

    public AIMoveAnalysis GetMostValuableAction(IUnit unit) {
      // Actions are tried in list order and the first possible one wins, so list order sets
      // priority; the result is null if none is possible.
      for (int i = 0; i < unit.Behaviour.Actions.Count; i++) {
        AIMoveAnalysis analysis = unit.Behaviour.Actions[i].IsPossible(unit, Services);
        if (analysis.isPossible) {
          return analysis;
        }
      }

      return null;
    }
  }
}
