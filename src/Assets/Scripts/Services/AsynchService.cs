/*
 * Runs actions after a delay using coroutines on a persistent host object. At most one pending run
 * is kept per action, so scheduling the same action again restarts its timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Services {
    public class AsynchService : Service, IAsynchService {

        private AsynchExecutor executor;

        /// <summary>
        /// Keyed by delegate equality, so the same method on the same target counts as one action.
        /// Entries leave the map when they fire or are stopped.
        /// </summary>
        private Dictionary<Action, Coroutine> asyncOperations = new Dictionary<Action, Coroutine>();

        protected override void OnLoading(Action onLoaded)
        {
            executor = new GameObject("AsynchExecutor").AddComponent<AsynchExecutor>();
            MonoBehaviour.DontDestroyOnLoad(executor);
            onLoaded();
        }

        public void ExecuteAfter(Action toExecute, float delay)
        {
            StopExecution(toExecute);
            asyncOperations.Add(toExecute, executor.StartCoroutine(ExecuteAfterCoroutine(toExecute, delay)));
        }

        public void StopExecution(Action action)
        {
            if (!asyncOperations.ContainsKey(action)) {
                return;
            }
            executor.StopCoroutine(asyncOperations[action]);
            asyncOperations.Remove(action);
        }

        private IEnumerator ExecuteAfterCoroutine(Action toExecute, float delay)
        {
            yield return new WaitForSeconds(delay);
            // The entry is removed before the action is invoked, so the action can reschedule
            // itself without its old entry blocking the Add.
            asyncOperations.Remove(toExecute);
            toExecute();
        }

    }
}
