/*
 * Forwards Unity error and exception logs to EGLogger, and sends the logger's report the first
 * time an error is seen outside the editor.
 */
using UnityEngine;

namespace Rendania.Services {
    public class ErrorHandlerService : Service, IErrorHandlerService {
        /// <summary>
        /// Set once and never cleared, so Send runs at most once, and after that Unity errors are
        /// no longer forwarded.
        /// </summary>
        private bool processing;

        public ErrorHandlerService()
        {
            Application.logMessageReceived += OnUnityLog;
            EGLogger.OnError += OnInternalError;
        }

        private void OnUnityLog(string condition, string stackTrace, LogType type)
        {
            if (processing) return;

            if (type != LogType.Error && type != LogType.Exception) return;

            EGLogger.Error($"{condition}\n{stackTrace}");
            ProcessError();
        }

        private void OnInternalError()
        {
            ProcessError();
        }

        private void ProcessError()
        {
            if (processing || Application.isEditor) return;
            processing = true;
            EGLogger.Send();
        }
    }
}
