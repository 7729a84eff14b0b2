// Stand-in for the AWS SDK for Unity's Amazon.Runtime: callback options and results, and the local-file and callback
// helpers that the other stand-ins share.
using System;
using System.IO;
using UnityEngine;

namespace Amazon.Runtime {
  public class AsyncOptions {
    // Callbacks always run on the main thread here, in the frame after the call.
    public bool ExecuteCallbackOnMainThread { get; set; } = true;
  }

  public class AmazonServiceResult<TRequest, TResponse> {
    public TRequest Request { get; }
    public TResponse Response { get; }
    public Exception Exception { get; }

    internal AmazonServiceResult(TRequest request, TResponse response, Exception exception) {
      Request = request;
      Response = response;
      Exception = exception;
    }
  }

  public delegate void AmazonServiceCallback<TRequest, TResponse>(AmazonServiceResult<TRequest, TResponse> responseObject);

  internal static class Callback {
    // Does the work now and hands its outcome (or what it threw) to done in the next frame's Update phase, where the
    // SDK's main-thread dispatcher calls back; an exception thrown by done is logged.
    internal static void Later<T>(Func<T> work, Action<T, Exception> done) {
      T value = default;
      Exception error = null;
      try { value = work(); } catch (Exception e) { error = e; }
      Action run = null;
      run = () => {
        Engine.Updated -= run;
        try { done(value, error); } catch (Exception e) { Debug.LogException(e); }
      };
      Engine.Updated += run;
    }
  }

  internal static class LocalFiles {
    // A path under the data folder (Application.persistentDataPath).
    internal static string PathOf(params string[] parts) => Path.Combine(Application.persistentDataPath, Path.Combine(parts));

    internal static void Write(string path, string text) {
      Directory.CreateDirectory(Path.GetDirectoryName(path));
      File.WriteAllText(path, text);
    }
  }
}
