/*
 * Loads the sound references asset from the sounds asset bundle in StreamingAssets as the
 * service's loading step, then reports loading complete. The bundle loads asynchronously, and a
 * per-frame subscription from RXService polls the request until it is done. When it is, the
 * subscription reads the asset, disposes itself and calls the completion callback. On destroy,
 * every loaded bundle is unloaded together with the objects loaded from it.
 */
using System;
using System.IO;
using Rendania.ScriptableObjects;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Rendania.Services {
    public class AssetsService : Service, IAssetsService {

        public SoundReferences Sounds { get; private set; }

        private const string soundsBundlePath = "sounds";
        private const string assetsBundlePath = "assets";

        private const string soundsAssetName = "Sound References";

        protected override void OnLoading(Action onLoaded)
        {
            LoadSoundReferences(onLoaded);
        }

        private void LoadSoundReferences(Action onComplete)
        {
            AssetBundleCreateRequest request = RequestBundle(soundsBundlePath);
            // Declared before it is assigned so the lambda can capture it and dispose its own
            // subscription once the bundle is read.
            IDisposable observable = null;
            observable = Services.RXService.EveryUpdate()
                .Where(x => request.isDone)
                .Subscribe(x => OnRequestRead(request, observable, onComplete), Log.Exception);
        }

        private void OnRequestRead(AssetBundleCreateRequest request, IDisposable observable, Action onComplete)
        {
            Sounds = LoadAsset<SoundReferences>(request, soundsAssetName);
            observable.Dispose();
            onComplete();
        }

        T LoadAsset<T>(AssetBundleCreateRequest bundleRequest, string name) where T : Object
        {
            return bundleRequest.assetBundle.LoadAsset<T>(soundsAssetName);
        }

        AssetBundleCreateRequest RequestBundle(string name)
        {
           return AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, name));
        }

        public override void OnDestroy()
        {
            AssetBundle.UnloadAllAssetBundles(true);
        }


    }
}
