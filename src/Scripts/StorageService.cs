/*
 * Uploads strings to Amazon S3. Loading waits for CognitoService, then builds an S3 client from
 * its credentials and region and switches the AWS SDK to Unity's web-request HTTP client.
 * PostObject sends the content as UTF-8 under the given key with a private ACL and only logs the
 * outcome; the caller gets no result back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;

namespace Rendania.Services {
  public class StorageService : Service, IStorageService {

    IAmazonS3 client;

    protected override List<IService> GetLoadingBlockers() {
      return new List<IService>() {
        Services.CognitoService
      };
    }

    protected override void OnLoading(Action onLoaded) {
      client = new AmazonS3Client(Services.CognitoService.Credentials, Services.CognitoService.Region);
      Amazon.AWSConfigs.HttpClient = Amazon.AWSConfigs.HttpClientOption.UnityWebRequest;
      onLoaded();
    }

    public void PostObject(string content, string fileName, string bucketName) {
      MemoryStream stream = GenerateStreamFromString(content);

      // This is logged before sending, so it does not mean the upload succeeded; the COMPLETED
      // line in the callback does.
      Log.Info(string.Format("Post object {0} posted to bucket {1}",
        fileName, bucketName));

      PostObjectRequest request = new PostObjectRequest {
        Region = Services.CognitoService.Region,
        Bucket = bucketName,
        Key = fileName,
        InputStream = stream,
        CannedACL = S3CannedACL.Private
      };

      client.PostObjectAsync(request,
        (responseObj) => {
          try {
            if (responseObj.Exception != null) {
              Log.Exception(responseObj.Exception);
              return;
            }

            Log.Info(string.Format("COMPLETED: {0} posted to bucket {1}",
              responseObj.Request.Key, responseObj.Request.Bucket));
          } catch (Exception e) {
            Log.Exception(e);
          }
        },
        new AsyncOptions { ExecuteCallbackOnMainThread = true }
      );
    }

    public MemoryStream GenerateStreamFromString(string value) {
      // Null content is uploaded as an empty object.
      return new MemoryStream(Encoding.UTF8.GetBytes(value ?? String.Empty));
    }


  }
}
