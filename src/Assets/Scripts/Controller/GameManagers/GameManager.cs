/*
 * Shared base for game managers. It clears the faction registry, registers each map actor plus a
 * neutral actor, and runs the start sequence: a short delay, a zoom restore, then game start.
 * Subclasses supply OnMapReady, OnGameStart and OnGameEnd, and may override how actors are filled.
 */
using Rendania.Model;
using System;
using UnityEngine;

namespace Rendania.Controller {
	public abstract class GameManager : SO, IGameManager {
		/// <summary>
		/// Read on every access, so it always reflects the map service's current model.
		/// </summary>
		protected IMapModel MapModel => Services.MapService.Model;

		protected void SetUpActors() {
			Services.FactionService.ClearActors();
			// A map with no actors is a setup error, so this throws before any actor is
			// registered.
			if (MapModel.ActorsCount == 0) {
				throw new Exception("Map has no players set! Add them via editor in section [Actors]");
			}
			FillActors();
			// The neutral faction is registered last, with the field at (0,0) as its capital.
			SetActor(Faction.Neutral, Race.Neutral, false, new Vector2Int(0, 0));
		}

		protected virtual void FillActors() {
			foreach (var actor in MapModel.Actors) {
				SetActor(actor.faction, actor.race, actor.isPlayer, actor.origin);
			}
		}

		protected void SetActor(Faction faction, Race race, bool isPlayer, Vector2Int origin) {
			Services.FactionService.SetFaction(faction, GetCapital(origin));
			Services.FactionService.SetAs(faction, isPlayer);
			Services.RacesService.SetRace(faction, race);
		}

		private IField GetCapital(Vector2Int field) {
			return Services.MapService.Map.GetField(field.x, field.y);
		}
		protected void StartGame() {
			// The zoom restore runs after 0.1 seconds, and the game start happens only inside its
			// callback.
			Services.AsynchService.ExecuteAfter(AdjustZoom, 0.1f);
		}

		private void AdjustZoom() {
			Controller.CameraManager.ReturnToLastZoom(ExecuteStartGame);
		}
		protected void ExecuteStartGame() {
			Services.GameStart();
			Services.Controller.GameCanvas.GameStarted();
		}

		protected Race GetRandomRace() {
			// The int overload of Range excludes its max, so this returns 1 to count minus 2. For
			// example, six enum values give 1 to 4, which skips the first and last values when the
			// values run from zero.
			return (Race)UnityEngine.Random.Range(1, Enum.GetValues(typeof(Race)).Length - 1);
		}

		public abstract void OnGameEnd();
		public abstract void OnGameStart();
		public abstract void OnMapReady();
	}
}
