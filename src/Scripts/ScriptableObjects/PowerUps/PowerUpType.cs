using Rendania.Services;
using UnityEngine;

namespace ScriptableObjects.PowerUps {
  public delegate void PowerUpConsumption(IServices services, IField field);
}
