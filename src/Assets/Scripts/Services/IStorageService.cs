/*
 * Declares uploading string content as a named file into a named bucket.
 */
namespace Rendania.Services {
  public interface IStorageService : IService {

    void PostObject(string content, string fileName, string bucketName);

  }
}
