using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Services {
    public class AsynchService : Service, IAsynchService {

        private AsynchExecutor gameObject;

        private Dictionary<Action, Coroutine> asyncOperations = new Dictionary<Action, Coroutine>();

        protected override void OnLoading(Action onLoaded)
        {
            gameObject = new GameObject("AsynchExecutor").AddComponent<AsynchExecutor>();
            MonoBehaviour.DontDestroyOnLoad(gameObject);
            onLoaded();
        }

        public void ExecuteAfter(Action toExecute, float delay)
        {
            StopExecution(toExecute);
            asyncOperations.Add(toExecute, gameObject.StartCoroutine(ExecuteAfterCoroutine(toExecute, delay)));
        }

        public void StopExecution(Action action)
        {
            if (!asyncOperations.ContainsKey(action)) {
                return;
            }
            gameObject.StopCoroutine(asyncOperations[action]);
            asyncOperations.Remove(action);
        }

        private IEnumerator ExecuteAfterCoroutine(Action toExecute, float delay)
        {
            yield return new WaitForSeconds(delay);
            asyncOperations.Remove(toExecute);
            toExecute();
        }

    }
}
