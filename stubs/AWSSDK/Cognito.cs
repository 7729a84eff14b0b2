// Stand-in for the AWS SDK for Unity's Cognito identity and sync: a local identity and local datasets in the data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Amazon.CognitoSync;
using Amazon.Runtime;

namespace Amazon.CognitoIdentity {
  public class AmazonCognitoIdentityResult<T> {
    public T Response { get; }
    public Exception Exception { get; }

    internal AmazonCognitoIdentityResult(T response, Exception exception) {
      Response = response;
      Exception = exception;
    }
  }

  public delegate void AmazonCognitoIdentityCallback<T>(AmazonCognitoIdentityResult<T> result);

  public class CognitoAWSCredentials {
    readonly RegionEndpoint region;

    public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region) { this.region = region; }

    // The identity is made once ("<region>:<guid>", like Cognito's) and kept in <data folder>/CognitoIdentity.txt.
    public void GetIdentityIdAsync(AmazonCognitoIdentityCallback<string> callback, AsyncOptions options = null) =>
      Callback.Later(GetIdentityId, (id, error) => callback(new AmazonCognitoIdentityResult<string>(id, error)));

    string GetIdentityId() {
      var path = LocalFiles.PathOf("CognitoIdentity.txt");
      if (File.Exists(path)) return File.ReadAllText(path).Trim();
      var id = region.SystemName + ":" + Guid.NewGuid();
      LocalFiles.Write(path, id);
      return id;
    }
  }
}

namespace Amazon.CognitoSync {
  public class AmazonCognitoSyncConfig {
    public RegionEndpoint RegionEndpoint { get; set; }
  }
}

namespace Amazon.CognitoSync.SyncManager {
  public class CognitoSyncManager {
    public CognitoSyncManager(CognitoIdentity.CognitoAWSCredentials credentials, AmazonCognitoSyncConfig config) { }

    public Dataset OpenOrCreateDataset(string datasetName) => new Dataset(datasetName);
  }

  // A key-value set kept in <data folder>/CognitoSync/<name>.json; Put writes the file at once, as the SDK writes its
  // local store at once.
  public class Dataset {
    readonly string path;
    readonly Dictionary<string, string> records;

    internal Dataset(string name) {
      path = LocalFiles.PathOf("CognitoSync", name + ".json");
      records = File.Exists(path)
        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
        : new Dictionary<string, string>();
    }

    // The value kept under key, or null.
    public string Get(string key) => records.TryGetValue(key, out var value) ? value : null;

    public void Put(string key, string value) {
      records[key] = value;
      LocalFiles.Write(path, JsonSerializer.Serialize(records));
    }
  }
}
