// Stand-in for the AWS SDK for Unity's DynamoDB object persistence model (DynamoDBContext and its attributes): objects
// saved to and loaded from the local table store; properties marked [DynamoDBProperty] or [DynamoDBHashKey] are the
// attributes, strings as S and numbers as N.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Amazon.DynamoDBv2.DocumentModel;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
using Item = System.Collections.Generic.Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue>;

namespace Amazon.DynamoDBv2.DataModel {
  [AttributeUsage(AttributeTargets.Class)]
  public class DynamoDBTableAttribute : Attribute {
    public string TableName { get; }
    public DynamoDBTableAttribute(string tableName) { TableName = tableName; }
  }

  [AttributeUsage(AttributeTargets.Property)]
  public class DynamoDBPropertyAttribute : Attribute { }

  public class DynamoDBHashKeyAttribute : DynamoDBPropertyAttribute { }

  public class DynamoDBOperationConfig {
    public string OverrideTableName { get; set; }
  }

  public class DynamoDBContext {
    /// <summary>
    /// The client is ignored here, and items go straight to the local table store.
    /// </summary>
    public DynamoDBContext(IAmazonDynamoDB client) { }

    public void SaveAsync<T>(T value, DynamoDBOperationConfig config, AmazonDynamoDBCallback<T> callback, AsyncOptions options = null) =>
      Callback.Later(() => {
        Tables.Put(TableOf<T>(config), HashKeyOf<T>(), ToItem(value));
        return value;
      }, (result, error) => callback(new AmazonDynamoDBResult<T>(result, error)));

    // Answers the item with that hash key, or null.
    public void LoadAsync<T>(object hashKey, DynamoDBOperationConfig config, AmazonDynamoDBCallback<T> callback, AsyncOptions options = null) =>
      Callback.Later(() => {
        var item = Tables.Get(TableOf<T>(config), HashKeyOf<T>(), ToValue(hashKey));
        return item == null ? default : FromItem<T>(item);
      }, (result, error) => callback(new AmazonDynamoDBResult<T>(result, error)));

    public T FromDocument<T>(Document document) => FromItem<T>(document.Attributes);

    static string TableOf<T>(DynamoDBOperationConfig config) =>
      config?.OverrideTableName ?? typeof(T).GetCustomAttribute<DynamoDBTableAttribute>()?.TableName ?? typeof(T).Name;

    /// <summary>
    /// Only properties marked with the attribute are mapped here, unlike the SDK's DynamoDBContext,
    /// which maps every public property not marked DynamoDBIgnore.
    /// </summary>
    static IEnumerable<PropertyInfo> Mapped(Type type) =>
      type.GetProperties().Where(p => p.IsDefined(typeof(DynamoDBPropertyAttribute), true));

    static string HashKeyOf<T>() =>
      Mapped(typeof(T)).First(p => p.IsDefined(typeof(DynamoDBHashKeyAttribute), true)).Name;

    static Item ToItem(object value) => Mapped(value.GetType())
      .Select(p => (p.Name, value: p.GetValue(value)))
      .Where(p => p.value != null)
      .ToDictionary(p => p.Name, p => ToValue(p.value));

    static AttributeValue ToValue(object value) => value is string s
      ? new AttributeValue { S = s }
      : new AttributeValue { N = Convert.ToString(value, CultureInfo.InvariantCulture) };

    static T FromItem<T>(Item item) {
      var result = Activator.CreateInstance<T>();
      foreach (var p in Mapped(typeof(T))) {
        if (item.TryGetValue(p.Name, out var a)) {
          p.SetValue(result, a.S ?? Convert.ChangeType(a.N, p.PropertyType, CultureInfo.InvariantCulture));
        }
      }
      return result;
    }
  }
}
