/*
 * Read-only view of a map: its width, height and MapSize, its actor count and lists of actors,
 * goals, power-ups and units, and its powers and difficulty settings.
 */
using System.Collections.Generic;
using ScriptableObjects;

namespace Rendania.Model {
  public interface IMapModel {
    int Width { get; }
    int Height { get; }
    int ActorsCount { get; }
    MapSize MapSize { get; }
    List<ActorModel> Actors { get; }
    List<GoalModel> Goals { get; }
    List<PowerUpModel> PowerUps { get; }
    List<UnitModel> Units { get; }
    PowersInfo PowersSettings { get; }
    DifficultyInfo DifficultySettings { get; }
  }
}
