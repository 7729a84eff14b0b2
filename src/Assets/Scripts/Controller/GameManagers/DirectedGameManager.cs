/*
 * Builds a match from the loaded map model. When the map is ready it resets the camera and
 * registers every map actor with a faction, race and capital. It then spawns the map's units and
 * power-ups on their fields and starts the delayed game start. Actors with no race set get a race
 * from gameplay settings if they are human players, or a random race otherwise.
 */
using Rendania.Model;
using UnityEngine;

namespace Rendania.Controller {
	[CreateAssetMenu(menuName = "Hex/Controller/Directed Game Manager")]
	public class DirectedGameManager : GameManager {
		public override void OnMapReady() {
			Controller.CameraManager.ResetState();
			SetUpActors();
			SpawnDynamicElements();
			StartGame();
		}


		/// <summary>
		/// Human players are counted separately, so the first player actor gets index 0, the next
		/// index 1, and so on. AI actors receive the current count too, but GetRaceForActor only
		/// uses it for players.
		/// </summary>
		protected override void FillActors() {
			int humanPlayerIndex = 0;
			foreach(var actor in MapModel.Actors) {
				SetUpActor(actor, humanPlayerIndex);
				if (actor.isPlayer) {
					humanPlayerIndex++;
				}
			}
		}

		private void SetUpActor(ActorModel actor, int humanPlayerIndex) {
			SetActor(actor.faction, GetRaceForActor(actor, humanPlayerIndex), actor.isPlayer, actor.origin);
		}

		/// <summary>
		/// The order of checks matters. A player with Race.None takes the settings race for its
		/// index. Any other actor with Race.None gets a random race. Otherwise the race set on the
		/// map is kept.
		/// </summary>
		protected Race GetRaceForActor(ActorModel actor, int humanPlayerIndex) {
			if (actor.isPlayer && actor.race == Race.None) {
				return Services.GamePlaySettingsService.GetRaceFor(humanPlayerIndex);
			}
			if (actor.race == Race.None) {
				return GetRandomRace();
			}
			return actor.race;
		}

		public override void OnGameStart() {
		}

		public override void OnGameEnd() {

		}

		private void SpawnDynamicElements() {
			SpawnUnits();
			SpawnPowerUps();
		}

		private void SpawnUnits() {
			foreach (UnitModel unitModel in MapModel.Units) {
				// Each unit is built from its map entry and placed on the field at its position.
				// Its race is read back from the races service for its faction, so SetUpActors
				// must have registered that faction first.
				Services.UnitsPoolService.LoadUnit(
					new UnitSetupCommand(
						unitModel.id,
						unitModel.count,
						unitModel.patrolPath,
						Services.MapService.GetField(unitModel.position),
						unitModel.faction,
						unitModel.customBehaviour),
					GetRaceFor(unitModel),
					unitModel.customPrefab
				);
			}
		}

		private Race GetRaceFor(UnitModel unitModel) {
			return Services.RacesService.GetRace(unitModel.faction);
		}

		private void SpawnPowerUps() {
			foreach (PowerUpModel powerUpdModel in MapModel.PowerUps) {
				Services.PowerUpsService.SpawnPowerUp(
					powerUpdModel.type,
					Services.MapService.GetField(powerUpdModel.position)
				);
			}
		}
	}
}
