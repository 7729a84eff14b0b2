/*
 * Powers settings: global switches, the starting charges and how charges accrue per field for each
 * race, and the strength of each race's power.
 */
using UnityEngine;

namespace ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/PowersInfo")]
    public class PowersInfo : ScriptableObject
    {

        [Header("Global")]
        public bool PowersEnabled = false;
        public bool FactionFieldCharging = false;
        [Header("Charging")]
        public int StartingCharges = 1;
        public bool NeutralFieldCharging = true;
        public float PossessedChargeDecreaser = 1.0f;
        [Header("Charging per race")]
        public float SvarogChargePerField = 0.05f;
        public float VelesChargePerField = 0.05f;
        public float DevanaChargePerField = 0.05f;
        public float NyjaChargePerField = 0.05f;
        public float DefaultChargePerField = 0.05f;

        [Header("Specific Powers")]
        public int SvarogPowerMoraleGrowth = 40;
        /// <summary>
        /// This default is negative, -15, unlike the other power values.
        /// </summary>
        public int SvarogPowerMoraleReduction = -15;
        public int VelesPowerCityGrowth = 25;
        public int DevanaPowerUnitsGrowth = 2;
        public int NyjaPowerDamage = 80;
    }
}
