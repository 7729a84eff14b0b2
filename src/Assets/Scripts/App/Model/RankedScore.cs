/*
 * Ranked score record stored in a DynamoDB table keyed by Id. Extension methods order any
 * IRankedScore by higher difficulty first, then lower score, then earlier timestamp.
 */
using System;
using Amazon.DynamoDBv2.DataModel;

namespace Rendania.Model {
  [DynamoDBTable("RankedMaps")]
  public class RankedScore : IVerifiable, IRankedScore, IComparable<RankedScore> {
    [DynamoDBHashKey]
    public string Id { get; set; }

    [DynamoDBProperty]
    public string PlayerName { get; set; }

    [DynamoDBProperty]
    public string PlayerId { get; set; }

    [DynamoDBProperty]
    public int Score { get; set; }

    [DynamoDBProperty]
    public int Difficulty { get; set; }

    [DynamoDBProperty]
    public int Race { get; set; }

    [DynamoDBProperty]
    public int Faction { get; set; }

    [DynamoDBProperty]
    public long TimeStamp { get; set; }

    public bool IsValid(IVerifiable toReplace) {
      // The cast means a non-RankedScore argument throws InvalidCastException. A null argument
      // stays null, and any score beats it.
      return this.BeterThen((RankedScore) toReplace);
    }

    public int CompareTo(RankedScore other) {
      return this.CompareScore(other);
    }

    public override string ToString() {
      return "RankedScore for ID: " + Id;
    }
  }

  public static class RankingScoresExtension {
    public static bool BeterThen(this IRankedScore score, IRankedScore toCompare) {
      return CompareScore(score, toCompare) < 0;
    }

    public static int CompareScore(this IRankedScore score, IRankedScore other) {
      // A missing score sorts after every existing one.
      if (other == null) return -1;

      if (score.Difficulty > other.Difficulty) return -1;
      if (score.Difficulty < other.Difficulty) return 1;

      // At equal difficulty the lower score ranks first: scores 40 vs 55 give -1.
      if (score.Score < other.Score) return -1;
      if (score.Score > other.Score) return 1;

      if (score.TimeStamp < other.TimeStamp) return -1;
      if (score.TimeStamp > other.TimeStamp) return 1;

      return 0;
    }
  }
}
