/*
 * Stores and reads ranked-map records in a DynamoDB table using the Cognito service's credentials
 * and region, which is why that service is listed as a loading blocker. Post and Get go through
 * the object persistence context with the table name overridden. Query builds a low-level request
 * against a secondary index and converts each returned item back into T. Every operation first
 * rejects a null or empty id by calling onFailure, and then sends nothing. Results and errors come
 * back through callbacks passed to ActionExtensions.CallAndCatch.
 */
using System;
using System.Collections.Generic;
using Amazon.DynamoDBv2;
using Amazon.DynamoDBv2.DataModel;
using Amazon.DynamoDBv2.DocumentModel;
using Amazon.DynamoDBv2.Model;
using Amazon.Runtime;
using Rendania.Model;

namespace Rendania.Services {
    public class DatabaseService : Service, IDatabaseService {

        private const string RankedMapsTable = "FullRankedMaps";
        private const string ScoreIndex = "Id-Score-index";
        private IAmazonDynamoDB client;
        private DynamoDBContext context;
        public List<RankedScore> finalresult;
        protected override List<IService> GetLoadingBlockers()
        {
            return new List<IService> {
                Services.CognitoService
            };
        }

        protected override void OnLoading(Action onLoaded)
        {
            // Cognito must have finished loading by now, because its Credentials and Region are
            // read here.
            client = new AmazonDynamoDBClient(Services.CognitoService.Credentials, Services.CognitoService.Region);
            context = new DynamoDBContext(client);
            onLoaded();
        }

        public void Post<T>(T toUpdate, Action onSuccess, Action<Exception> onFailure) where T : class, IVerifiable
        {
            if (!ValidateInput(toUpdate.Id, onFailure)) {
                return;
            }
            // The save state is logged before branching. A non-null Exception goes to onFailure;
            // otherwise onSuccess runs.
            context.SaveAsync(toUpdate, CreateContextConfig(), saveResult => {
                Log.Info("Save new item completed: " + saveResult.State);
                if (saveResult.Exception != null) {
                    ActionExtensions.CallAndCatch(
                        onFailure,
                        saveResult.Exception
                    );
                }
                else {
                    ActionExtensions.CallAndCatch(onSuccess);
                }
            });
        }

        public void Get<T>(string id, Action<T> onSuccess, Action<Exception> onFailure) where T : class, IVerifiable
        {
            if (!ValidateInput(id, onFailure)) {
                return;
            }
            context.LoadAsync<T>(id, CreateContextConfig(), result => {
                if (result.Exception != null) {
                    ActionExtensions.CallAndCatch(onFailure, result.Exception);
                }
                else {
                    ActionExtensions.CallAndCatch(onSuccess, result.Result);
                }
            });
        }

        public void Query<T>(string id, int limit, Action<List<T>> onSuccess, Action<Exception> onFailure) where T : class, IVerifiable
        {
            // This is logged before validation, so rejected queries also appear in the log.
            Log.Info($"QUERY: {id} LIMIT: {limit}");
            if (!ValidateInput(id, onFailure)) {
                return;
            }
            // Only one request is sent and no continuation key is followed, so at most limit items
            // come back.
            client.QueryAsync(CreateQueryRequest(id, limit), result => {
                if (result.Exception != null) {
                    ActionExtensions.CallAndCatch(onFailure, result.Exception);
                }
                else {
                    var resultList = new List<T>();
                    foreach (var item in result.Response.Items) {
                        resultList.Add(Parse<T>(item));
                    }
                    ActionExtensions.CallAndCatch(onSuccess, resultList);
                }
            });
        }

        /// <summary>
        /// For every context operation, this replaces the table named by T's mapping with the
        /// ranked maps table.
        /// </summary>
        private DynamoDBOperationConfig CreateContextConfig()
        {
            return new DynamoDBOperationConfig {
                OverrideTableName = RankedMapsTable
            };
        }

        private QueryRequest CreateQueryRequest(string id, int limit)
        {
            return new QueryRequest {
                TableName = RankedMapsTable,
                IndexName = ScoreIndex,
                Limit = limit,
                KeyConditions = CreateKeyConditions(id)
            };
        }

        /// <summary>
        /// Equality on the Id attribute is the only key condition, so every index entry with that
        /// id matches.
        /// </summary>
        private Dictionary<string, Condition> CreateKeyConditions(string id)
        {
            return new Dictionary<string, Condition> {
                ["Id"] = new Condition {
                    ComparisonOperator = ComparisonOperator.EQ,
                    AttributeValueList = new List<AttributeValue> {
                        new AttributeValue {
                            S = id
                        }
                    }
                }
            };
        }

        private bool ValidateInput(string id, Action<Exception> onFailure)
        {
            if (string.IsNullOrEmpty(id)) {
                ActionExtensions.CallAndCatch(onFailure,
                    new Exception("Database operation failed! Id is missing!")
                );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each raw attribute map is logged, wrapped in a Document and then mapped to T by the
        /// context's conversion.
        /// </summary>
        private T Parse<T>(Dictionary<string, AttributeValue> attributeList)
        {
            PrintItem(attributeList);
            var document = Document.FromAttributeMap(attributeList);
            return context.FromDocument<T>(document);
        }

        /// <summary>
        /// Builds one line per attribute showing whichever of the S, N, SS and NS forms are set;
        /// for example, an attribute Score holding the number 42 gives the line Score N=[42]. Other
        /// attribute types print only the name.
        /// </summary>
        private void PrintItem(Dictionary<string, AttributeValue> attributeList)
        {
            string result = string.Empty;

            foreach (KeyValuePair<string, AttributeValue> kvp in attributeList) {
                string attributeName = kvp.Key;
                AttributeValue value = kvp.Value;

                result += "\n" + attributeName + " "
                    + (value.S == null ? string.Empty : "S=[" + value.S + "]")
                    + (value.N == null ? string.Empty : "N=[" + value.N + "]")
                    + (value.SS == null ? string.Empty : "SS=[" + string.Join(",", value.SS.ToArray()) + "]")
                    + (value.NS == null ? string.Empty : "NS=[" + string.Join(",", value.NS.ToArray()) + "]");
            }
            // A separator line marks the end of one item in the log.
            result += "\n************************************************";
            Log.Info(result);
        }
    }
}
