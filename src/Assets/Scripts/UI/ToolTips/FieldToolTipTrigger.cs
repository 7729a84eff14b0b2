/*
 * Tooltip trigger for a map field that decides which ToolTipInfo to show. A field holding a
 * power-up gets the asset for that power-up's type, and any other field gets the asset for its
 * terrain type. Anything unmatched falls back to defaultSettings from the base trigger. The base
 * class calls GetSettings both when a press starts and again when the tooltip appears.
 */
using ScriptableObjects.PowerUps;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rendania.View
{
    public class FieldToolTipTrigger : ToolTipTrigger
    {
        public Field field;

        /// <summary>
        /// Picked by field type in GetFieldToolTip; mountain fields use blocker.
        /// </summary>
        public ScriptableObjects.ToolTipInfo water;
        public ScriptableObjects.ToolTipInfo blocker;
        public ScriptableObjects.ToolTipInfo town;
        public ScriptableObjects.ToolTipInfo capital;
        public ScriptableObjects.ToolTipInfo unitsPowerUp;
        public ScriptableObjects.ToolTipInfo moralePowerUp;
        public ScriptableObjects.ToolTipInfo cityGrowthPowerUp;
        public ScriptableObjects.ToolTipInfo racePowerPowerUp;
        public FieldToolTipTrigger():base()
        {
        }

        protected override ScriptableObjects.ToolTipInfo GetSettings()
        {
            if (!PowerUpsService.FieldIsEmpty(field))
                return GetPowerUpToolTip();

            return GetFieldToolTip();
        }

        private ScriptableObjects.ToolTipInfo GetPowerUpToolTip()
        {
            var powerUpType = PowerUpsService.GetPowerUp(field);

            // A null type skips the switch and returns defaultSettings, as does any type without a
            // case.
            if(powerUpType != null)
            {
                switch(powerUpType)
                {
                    case PowerUpType.Units:
                        return unitsPowerUp;

                    case PowerUpType.Morale:
                        return moralePowerUp;

                    case PowerUpType.CityGrowth:
                        return cityGrowthPowerUp;

                    case PowerUpType.Power:
                        return racePowerPowerUp;
                }
            }

            return defaultSettings;
        }

        private ScriptableObjects.ToolTipInfo GetFieldToolTip()
        {
            switch (field.Type)
            {
                case FieldType.Water:
                    return water;
                case FieldType.Mountain:
                    return blocker;
                case FieldType.Town:
                    return town;
                case FieldType.Capital:
                    return capital;
                default:
                    return defaultSettings;
            }
        }
    }
}
