/*
 * Declares access to the player id, the AWS region and Cognito credentials, plus typed reads and
 * writes of values addressed by a set name and a value name.
 */
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.CognitoSync;

namespace Rendania.Services {
  public interface ICognitoService : IService {
    string PlayerId { get; }

    RegionEndpoint Region { get; }
    CognitoAWSCredentials Credentials { get; }

    int GetIntValue(string setName, string valueName);
    float GetFloatValue(string setName, string valueName);
    string GetStringValue(string setName, string valueName);
    /// <summary>
    /// Primitive and reference values use separate setters. GetRefValue is constrained to classes,
    /// so int and float reads go through their own getters.
    /// </summary>
    void SetPrimitiveValue<T>(string setName, string valueName, T value);
    void SetRefValue<T>(string setName, string valueName, T value);
    T GetRefValue<T>(string setName, string valueName) where T : class;
  }
}
