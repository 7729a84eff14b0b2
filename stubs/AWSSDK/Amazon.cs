// Stand-in for the AWS SDK for Unity's Amazon namespace: RegionEndpoint, AWSConfigs and UnityInitializer.
using System.Collections.Generic;
using UnityEngine;

namespace Amazon {
  public class RegionEndpoint {
    static readonly Dictionary<string, RegionEndpoint> known = new Dictionary<string, RegionEndpoint>();
    public static readonly RegionEndpoint USEast2 = GetBySystemName("us-east-2");

    public string SystemName { get; }

    RegionEndpoint(string systemName) { SystemName = systemName; }

    public static RegionEndpoint GetBySystemName(string systemName) {
      if (!known.TryGetValue(systemName, out var region)) known[systemName] = region = new RegionEndpoint(systemName);
      return region;
    }

    public override string ToString() => SystemName;
  }

  public static class AWSConfigs {
    public enum HttpClientOption { UnityWWW, UnityWebRequest }

    // Recorded only: the stand-ins keep their data in local files and make no requests.
    public static HttpClientOption HttpClient { get; set; }
  }

  public static class UnityInitializer {
    // Keeps the SDK's object across scenes, as the SDK does; callbacks need nothing more here (see Amazon.Runtime.Callback).
    public static void AttachToGameObject(GameObject gameObject) => Object.DontDestroyOnLoad(gameObject);
  }
}
