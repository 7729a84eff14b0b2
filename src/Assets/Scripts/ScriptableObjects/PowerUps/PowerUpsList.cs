/*
 * Holds the power-up catalogue and spawn settings. OnEnable builds a weighted list that
 * GetRandomPowerUp draws from, and both getters wrap the chosen asset in a PowerUpData carrying
 * its prefab, TryConsume and type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ScriptableObjects.PowerUps
{
    [CreateAssetMenu(menuName = "Hex/PowerUps/PowerUpsList")]
    public class PowerUpsInfo : ScriptableObject
    {

        public int ChanceToSpawn;
        public int MinTurnsBetweenSpawns;
        public int MaxTurnsBetweenSpawns;
        public List<PowerUp> powerUps;

        private List<PowerUp> powerUpsByChance;

        /// <summary>
        /// Each power-up is added chanceFactor times, so factors 3 and 1 give four entries, three
        /// of them the first power-up; a factor of zero or less leaves it out. Sorting first puts
        /// higher factors at the front.
        /// </summary>
        private void OnEnable()
        {
            powerUps.Sort();
            powerUpsByChance = new List<PowerUp>();

            for (int i = 0; i < powerUps.Count; i++)
            {
                for (int j = 0; j < powerUps[i].chanceFactor; j++)
                    powerUpsByChance.Add(powerUps[i]);
            }
        }


        public PowerUpData GetRandomPowerUp()
        {
            PowerUp powerUp = ListShuffler.RandomElement(powerUpsByChance);

            Log.Info("POWER UP: " + powerUp.name);
            return new PowerUpData(powerUp.prefab, powerUp.TryConsume, powerUp.type);
        }

        public PowerUpData GetPowerUp(PowerUpType type)
        {
            PowerUp powerUp = powerUps.Find((p) => p.type == type);
            if (powerUp == null)
                throw new Exception("Can't find powerup with type " + type);

            return new PowerUpData(powerUp.prefab, powerUp.TryConsume, powerUp.type);
        }
    }

    public class PowerUpData
    {
        /// <summary>
        /// The constructor does not set instance, so it starts null.
        /// </summary>
        public GameObject instance;
        public GameObject prefab;
        public PowerUpConsumption consumption;
        public PowerUpType type;

        public PowerUpData(GameObject prefab, PowerUpConsumption consumption, PowerUpType type)
        {
            this.prefab = prefab;
            this.consumption = consumption;
            this.type = type;
        }
    }
}
