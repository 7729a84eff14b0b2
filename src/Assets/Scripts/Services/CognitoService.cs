/*
 * Signs the player in through an Amazon Cognito identity pool and exposes typed reads and writes
 * on Cognito Sync datasets. The constructor sets up the AWS Unity initializer, the region, the
 * credentials and the sync manager. Loading first fetches the identity id, then opens or creates
 * each named dataset, and only then reports loading done. Every getter and setter needs its
 * dataset to be open, so calls made before loading finishes throw. Primitive values are stored as
 * their string form and reference types as JsonUtility JSON.
 */
using System;
using System.Collections.Generic;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.CognitoSync.SyncManager;
using Amazon.Runtime;
using UnityEngine;

namespace Rendania.Services {
    public class CognitoService : Service, ICognitoService {

        private const string poolId = "us-east-2:IDENTITY_POOL_ID";

        public string PlayerId { get; private set; }

        public RegionEndpoint Region { get; private set; }

        public CognitoAWSCredentials Credentials { get; private set; }

        /// <summary>
        /// Names of the datasets opened on load; only names listed here can be used in the getters
        /// and setters.
        /// </summary>
        private readonly List<string> sets;

        private readonly CognitoSyncManager syncManager;

        private readonly Dictionary<string, Dataset> datasets;

        public CognitoService()
        {
            sets = new List<string> {
                "PlayerState"
            };
            CreateAWSDependencies();
            // Resolves the region by its system name, which yields the US East 2 endpoint.
            Region = RegionEndpoint.GetBySystemName(RegionEndpoint.USEast2.SystemName);
            Credentials = new CognitoAWSCredentials(poolId, Region);
            syncManager = new CognitoSyncManager(Credentials, new Amazon.CognitoSync.AmazonCognitoSyncConfig {
                RegionEndpoint = Region
            });
            datasets = new Dictionary<string, Dataset>();
        }

        private void CreateAWSDependencies()
        {
            // A new unnamed GameObject hosts the AWS Unity initializer, and HTTP traffic is routed
            // through UnityWebRequest.
            var config = new GameObject();
            Amazon.UnityInitializer.AttachToGameObject(config);
            AWSConfigs.HttpClient = AWSConfigs.HttpClientOption.UnityWebRequest;
        }

        protected override void OnLoading(Action onLoaded)
        {
            Login(() => OnLoggedIn(onLoaded));
        }

        private void Login(Action onComplete)
        {
            // The callback is requested on the main thread, so PlayerId is set and the
            // continuation runs there. A failed lookup is only logged as a warning: PlayerId takes
            // whatever Response holds, and loading still continues.
            Credentials.GetIdentityIdAsync(result => {
                if (result.Exception != null) {
                    Log.Warning(result.Exception);
                }
                PlayerId = result.Response;
                ActionExtensions.CallAndCatch(onComplete);
            }, new AsyncOptions { ExecuteCallbackOnMainThread = true });
        }

        private void OnLoggedIn(Action onLoaded)
        {
            foreach (var setName in sets) {
                datasets[setName] = syncManager.OpenOrCreateDataset(setName);
            }
            onLoaded();
        }

        /// <summary>
        /// A missing or empty stored value returns null without parsing; otherwise the JSON is
        /// turned into a new T.
        /// </summary>
        public T GetRefValue<T>(string setName, string valueName) where T : class
        {
            if (!datasets.ContainsKey(setName)) {
                throw new Exception("No dataset with name: " + setName);
            }
            var jsonValue = datasets[setName].Get(valueName);
            Log.Info("GET: " + setName + "." + valueName + " " + jsonValue);
            if (string.IsNullOrEmpty(jsonValue)) {
                return null;
            }
            else {
                return JsonUtility.FromJson<T>(jsonValue);
            }
        }

        /// <summary>
        /// Missing or empty values read as 0. Any other text goes through int.Parse, which throws
        /// on text that is not an integer, such as 2.5.
        /// </summary>
        public int GetIntValue(string setName, string valueName)
        {
            if (!datasets.ContainsKey(setName)) {
                throw new Exception("No dataset with name: " + setName);
            }
            var stringValue = datasets[setName].Get(valueName);
            Log.Info("GET: " + setName + "." + valueName + " " + stringValue);
            if (string.IsNullOrEmpty(stringValue)) {
                return 0;
            }
            else {
                return int.Parse(stringValue);
            }
        }

        public float GetFloatValue(string setName, string valueName)
        {
            if (!datasets.ContainsKey(setName)) {
                throw new Exception("No dataset with name: " + setName);
            }
            var stringValue = datasets[setName].Get(valueName);
            Log.Info("GET: " + setName + "." + valueName + " " + stringValue);
            if (string.IsNullOrEmpty(stringValue)) {
                return 0;
            }
            else {
                return float.Parse(stringValue);
            }
        }

        /// <summary>
        /// Returns the stored string as it is, with no mapping of empty values to a default.
        /// </summary>
        public string GetStringValue(string setName, string valueName)
        {
            if (!datasets.ContainsKey(setName)) {
                throw new Exception("No dataset with name: " + setName);
            }
            var stringValue = datasets[setName].Get(valueName);
            Log.Info("GET: " + setName + "." + valueName + " " + stringValue);
            return stringValue;
        }

        /// <summary>
        /// Stores value.ToString(), so reading the value back needs the matching Get method; for
        /// example, an int 7 is stored as "7" and read with GetIntValue.
        /// </summary>
        public void SetPrimitiveValue<T>(string setName, string valueName, T value)
        {
            if (!datasets.ContainsKey(setName)) {
                throw new Exception("No dataset with name: " + setName);
            }
            Log.Info("PUT: " + setName + "." + valueName + " " + value);
            datasets[setName].Put(valueName, value.ToString());
        }

        public void SetRefValue<T>(string setName, string valueName, T value)
        {
            if (!datasets.ContainsKey(setName)) {
                throw new Exception("No dataset with name: " + setName);
            }
            Log.Info("PUT: " + setName + "." + valueName + " " + JsonUtility.ToJson(value));
            datasets[setName].Put(valueName, JsonUtility.ToJson(value));
        }


    }
}
