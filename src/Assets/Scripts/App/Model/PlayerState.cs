/*
 * Serializable player save data: game counters, races, ranked scores and finished maps. Each
 * collection is wrapped in a class that holds a single list.
 */
using System;
using System.Collections.Generic;

namespace Rendania.Model {
  [Serializable]
  public class PlayerState {
    public Stats stats;
    public RacesList races;
    public RankedScoreStatesList rankedScores;
    public StringsList finishedMaps;
  }

  [Serializable]
  public class RankedScoreState : IRankedScore {
    public string mapHash;
    public int score;
    public Difficulty difficulty;
    public long timeStamp;

    public string Id => mapHash;
    public int Score => score;
    public int Difficulty => (int) difficulty;
    public long TimeStamp => timeStamp;
  }

  [Serializable]
  public class RacesList {
    public List<Race> list = new List<Race>();
  }

  [Serializable]
  public class RankedScoreStatesList {
    public List<RankedScoreState> list = new List<RankedScoreState>();
  }

  [Serializable]
  public class Stats {
    public int gamesPlayed;
    public int gamesWon;
    public int powersUsed;
  }
}
