/*
 * Declares running an Action after a float delay, and cancelling by passing that same Action.
 */
using System;

namespace Rendania.Services {
  public interface IAsynchService : IService {

    void ExecuteAfter(Action toExecute, float delay);

    void StopExecution(Action toStop);

  }
}
