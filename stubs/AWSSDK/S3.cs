// Stand-in for the AWS SDK for Unity's S3 client: a posted object is written to <data folder>/<bucket>/<key>.
using System;
using System.IO;
using Amazon.CognitoIdentity;
using Amazon.Runtime;
using Amazon.S3.Model;

namespace Amazon.S3 {
  public enum S3CannedACL { Private }

  public interface IAmazonS3 {
    void PostObjectAsync(PostObjectRequest request, AmazonServiceCallback<PostObjectRequest, PostObjectResponse> callback, AsyncOptions options = null);
  }

  public class AmazonS3Client : IAmazonS3 {
    public AmazonS3Client(CognitoAWSCredentials credentials, RegionEndpoint region) { }

    public void PostObjectAsync(PostObjectRequest request, AmazonServiceCallback<PostObjectRequest, PostObjectResponse> callback, AsyncOptions options = null) =>
      Callback.Later(() => {
        var bucket = Path.GetFullPath(LocalFiles.PathOf(request.Bucket));
        var path = Path.GetFullPath(Path.Combine(bucket, request.Key));
        // A key that resolves outside the bucket folder, such as one with "..", throws here,
        // whereas S3 treats any key as a plain name.
        if (!path.StartsWith(bucket + Path.DirectorySeparatorChar)) throw new ArgumentException("Key outside the bucket: " + request.Key);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var file = File.Create(path)) request.InputStream.CopyTo(file);
        return new PostObjectResponse();
      }, (response, error) => callback(new AmazonServiceResult<PostObjectRequest, PostObjectResponse>(request, response, error)));
  }
}

namespace Amazon.S3.Model {
  public class PostObjectRequest {
    public RegionEndpoint Region { get; set; }
    public string Bucket { get; set; }
    public string Key { get; set; }
    public Stream InputStream { get; set; }
    public S3CannedACL CannedACL { get; set; }
  }

  public class PostObjectResponse { }
}
