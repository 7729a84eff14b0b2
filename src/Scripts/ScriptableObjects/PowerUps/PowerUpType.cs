/*
 * Lists four power-up kinds and declares a consumption delegate taking the services and a field.
 */
using Rendania.Services;
using UnityEngine;

namespace ScriptableObjects.PowerUps {
  public enum PowerUpType {
    Units,
    Morale,
    CityGrowth,
    Power
  }

  public delegate void PowerUpConsumption(IServices services, IField field);
}
