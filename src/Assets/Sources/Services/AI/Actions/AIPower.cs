using Rendania.Services;
using UnityEngine;

namespace Rendania.AI.Actions {
  // How the AI values its race's power (DevanaPower, NyjaPower, SvarogPower, VelesPower, NeutralPower).
  public abstract class AIPower : ScriptableObject {
    public int MinValueToUse = 50;

    public abstract AIPowerAnalysis GetPowerOpportunity(IServices services, Faction faction);
  }
}
