// Stand-in for the AWS SDK for Unity's DynamoDB client and request types: a small table store kept in
// <data folder>/DynamoDB.json as {"table": [item, ...]}, each item a map of attribute name to value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Amazon.CognitoIdentity;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
using Item = System.Collections.Generic.Dictionary<string, Amazon.DynamoDBv2.Model.AttributeValue>;

namespace Amazon.DynamoDBv2 {
  public enum ComparisonOperator { EQ }

  public interface IAmazonDynamoDB {
    void QueryAsync(QueryRequest request, AmazonServiceCallback<QueryRequest, QueryResponse> callback, AsyncOptions options = null);
  }

  public class AmazonDynamoDBClient : IAmazonDynamoDB {
    public AmazonDynamoDBClient(CognitoAWSCredentials credentials, RegionEndpoint region) { }

    public void QueryAsync(QueryRequest request, AmazonServiceCallback<QueryRequest, QueryResponse> callback, AsyncOptions options = null) =>
      Callback.Later(() => Tables.Query(request), (response, error) =>
        callback(new AmazonServiceResult<QueryRequest, QueryResponse>(request, response, error)));
  }

  public class AmazonDynamoDBResult<T> {
    public T Result { get; }
    public Exception Exception { get; }
    public object State => null; // the caller's state object; the callers here pass none

    internal AmazonDynamoDBResult(T result, Exception exception) {
      Result = result;
      Exception = exception;
    }
  }

  public delegate void AmazonDynamoDBCallback<T>(AmazonDynamoDBResult<T> result);

  internal static class Tables {
    static readonly JsonSerializerOptions json = new JsonSerializerOptions {
      WriteIndented = true, DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    static string FilePath => LocalFiles.PathOf("DynamoDB.json");

    static Dictionary<string, List<Item>> Read() => File.Exists(FilePath)
      ? JsonSerializer.Deserialize<Dictionary<string, List<Item>>>(File.ReadAllText(FilePath), json)
      : new Dictionary<string, List<Item>>();

    static List<Item> Rows(Dictionary<string, List<Item>> tables, string table) =>
      tables.TryGetValue(table, out var rows) ? rows : tables[table] = new List<Item>();

    // The server's key schema, which is configured on the server, not in the object model: the ranked maps hold a row
    // per map and player. Another table is keyed by the hash key of the type saved to it.
    static readonly Dictionary<string, string[]> keys = new Dictionary<string, string[]> {
      ["FullRankedMaps"] = new[] { "Id", "PlayerId" }
    };

    // Adds the item, replacing the one with the same key.
    internal static void Put(string table, string hashKey, Item item) {
      var key = keys.TryGetValue(table, out var names) ? names : new[] { hashKey };
      var missing = key.FirstOrDefault(name => !item.ContainsKey(name));
      if (missing != null) throw new InvalidOperationException($"The item has no key {missing}");
      var tables = Read();
      var rows = Rows(tables, table);
      rows.RemoveAll(row => key.All(name => Same(row, name, item[name])));
      rows.Add(item);
      LocalFiles.Write(FilePath, JsonSerializer.Serialize(tables, json));
    }

    internal static Item Get(string table, string hashKey, AttributeValue key) =>
      Rows(Read(), table).FirstOrDefault(row => Same(row, hashKey, key));

    // The items equal to every key condition; through an index named "<hash>-<range>-index" (the console's default)
    // only the items having the range attribute, ordered by it; at most Limit when it is set.
    internal static QueryResponse Query(QueryRequest request) {
      IEnumerable<Item> rows = Rows(Read(), request.TableName)
        .Where(row => request.KeyConditions.All(c => Same(row, c.Key, c.Value.AttributeValueList.Single())));
      var index = request.IndexName?.Split('-');
      if (index is { Length: 3 } && index[2] == "index") {
        rows = rows.Where(row => row.ContainsKey(index[1]))
          .OrderBy(row => row[index[1]], Comparer<AttributeValue>.Create(Compare));
      }
      if (request.Limit > 0) rows = rows.Take(request.Limit);
      return new QueryResponse { Items = rows.ToList() };
    }

    static bool Same(Item row, string name, AttributeValue value) =>
      row.TryGetValue(name, out var own) && own.S == value.S && own.N == value.N;

    static int Compare(AttributeValue a, AttributeValue b) => a.N != null && b.N != null
      ? decimal.Parse(a.N, CultureInfo.InvariantCulture).CompareTo(decimal.Parse(b.N, CultureInfo.InvariantCulture))
      : string.CompareOrdinal(a.S, b.S);
  }
}

namespace Amazon.DynamoDBv2.Model {
  public class AttributeValue {
    public string S { get; set; }
    public string N { get; set; }
    public List<string> SS { get; set; }
    public List<string> NS { get; set; }
  }

  public class Condition {
    public ComparisonOperator ComparisonOperator { get; set; }
    public List<AttributeValue> AttributeValueList { get; set; }
  }

  public class QueryRequest {
    public string TableName { get; set; }
    public string IndexName { get; set; }
    public int Limit { get; set; }
    public Dictionary<string, Condition> KeyConditions { get; set; }
  }

  public class QueryResponse {
    public List<Item> Items { get; set; }
  }
}

namespace Amazon.DynamoDBv2.DocumentModel {
  public class Document {
    internal Item Attributes { get; private set; }

    public static Document FromAttributeMap(Item data) => new Document { Attributes = data };
  }
}
