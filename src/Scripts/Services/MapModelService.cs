/*
 * Gives read access to settings of the map currently loaded in MapService, such as its actors,
 * power charging, goals, AI difficulty and map size. Every property reads the model again at call
 * time, so it reflects the map loaded at that moment. The methods ending in For take any map
 * model, so a map can be checked before it is loaded.
 */
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services
{
    public class MapModelService : Service, IMapModelService
    {
        public MapModelService() : base()
        {
        }


        private IMapModel Model => Services.MapService.Model;

        /// <summary>
        /// Throws, through PlayersRaceFor, if the map defines no actors or no player actor.
        /// </summary>
        public Race PlayersRace => PlayersRaceFor(Model);
        public bool ActorsDefined => ActorsDefinedFor(Model);
        public bool RacesRestricted => RacesRestrictedFor(Model);

        public bool ActorsDefinedFor(IMapModel model)
        {
            return model.ActorsCount > 0;
        }

        public bool RacesRestrictedFor(IMapModel model)
        {
            // A map with no actors places no race limit.
            if (!ActorsDefinedFor(model)) return false;

            // Also false when the player actor's race is Race.None, because that value stands for
            // no player found.
            return FindPlayersRaceFor(model) != Race.None;
        }

        public Race PlayersRaceFor(IMapModel model)
        {
            // ActorsCount must be above zero before the actors are searched; otherwise an
            // exception is thrown.
            if (!ActorsDefinedFor(model)) throw new System.Exception("No actors defined for this map!");

            var race = FindPlayersRaceFor(model);
            if (race == Race.None) throw new System.Exception("No player defined for this map!");

            return race;
        }

        private Race FindPlayersRaceFor(IMapModel model)
        {
            foreach (var actor in model.Actors)
            {
                // The first actor marked as player decides; any later player actor is not looked
                // at.
                if (actor.isPlayer) return actor.race;
            }

            return Race.None;
        }


        /// <summary>
        /// The properties below pass through PowersSettings values of the current map and add
        /// nothing.
        /// </summary>
        public bool PowersEnabled => Model.PowersSettings.PowersEnabled;

        public int PowersStartingCharges => Model.PowersSettings.StartingCharges;
        public float SvarogChargePerField => Model.PowersSettings.SvarogChargePerField;
        public float DevanaChargePerField => Model.PowersSettings.DevanaChargePerField;
        public float NyjaChargePerField => Model.PowersSettings.NyjaChargePerField;
        public float VelesChargePerField => Model.PowersSettings.VelesChargePerField;
        public float DefaultChargePerField => Model.PowersSettings.DefaultChargePerField;
        public bool NeutralFieldPowerCharging => Model.PowersSettings.NeutralFieldCharging;
        public bool FactionFieldPowerCharging => Model.PowersSettings.FactionFieldCharging;

        public float PossessedPowersChargeDecreaser => Model.PowersSettings.PossessedChargeDecreaser;

        public int SvarogPowerMoraleGrowth => Model.PowersSettings.SvarogPowerMoraleGrowth;
        public int SvarogPowerMoraleReduction => Model.PowersSettings.SvarogPowerMoraleReduction;

        public int VelesPowerCityGrowth => Model.PowersSettings.VelesPowerCityGrowth;
        public int DevanaPowerUnitsGrowth => Model.PowersSettings.DevanaPowerUnitsGrowth;
        public int NyjaPowerDamage => Model.PowersSettings.NyjaPowerDamage;


        public List<GoalModel> Goals => Model.Goals;


        /// <summary>
        /// Spawn multipliers for AI-controlled cities; CitiesService picks one by the selected
        /// difficulty.
        /// </summary>
        public float AIUnitsSpawnEasy => Model.DifficultySettings.AIUnitsSpawnEasy;
        public float AIUnitsSpawnMedium => Model.DifficultySettings.AIUnitsSpawnMedium;
        public float AIUnitsSpawnHard => Model.DifficultySettings.AIUnitsSpawnHard;

        public float AIMistakeChanceEasy => Model.DifficultySettings.AIMistakeChanceEasy;
        public float AIMistakeChanceMedium => Model.DifficultySettings.AIMistakeChanceMedium;
        public float AIMistakeChanceHard => Model.DifficultySettings.AIMistakeChanceHard;


        public MapSize MapSize => Model.MapSize;
    }
}
