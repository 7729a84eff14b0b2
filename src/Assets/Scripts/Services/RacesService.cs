/*
 * Stores each faction's race and tracks its power charges as a whole count plus fractional
 * progress toward the next charge. Capturing fields adds progress at a rate set per race, reduced
 * geometrically by the number of charges already held, and every change is announced through
 * OnChargesChanged. SetRace must run for a faction before its charges are read or changed, because
 * the lookups index the dictionaries directly. OnGameEnd drops the charges but keeps the races.
 */
using System;
using System.Collections.Generic;

namespace Rendania.Services
{
    public class RacesService : Service, IRacesService
    {
        public Dictionary<Faction, Race> races = new Dictionary<Faction, Race>(new FactionComparer());
        public Dictionary<Faction, PowerCharges> charges = new Dictionary<Faction, PowerCharges>(new FactionComparer());

        public Action<Faction> OnChargesChanged { get; set; }
        public IRacesPowersManager PowersManager { get; private set; }

        public RacesService()
        {
            PowersManager = new RacesPowersManager(Services);
        }

        public override void OnGameEnd()
        {
            charges.Clear();
        }

        public Race GetRace(Faction faction)
        {
            return races[faction];
        }

        public void SetRace(Faction faction, Race race)
        {
            races[faction] = race;
            // Setting a race also resets that faction's charges to the map's starting count with
            // zero progress.
            charges[faction] = new PowerCharges();
            charges[faction].count = Services.MapModelService.PowersStartingCharges;
        }

        public int GetPowerCharges(Faction faction)
        {
            return charges[faction].count;
        }

        public void AddPowerChage(Faction faction)
        {
            // Adding or removing a whole charge leaves the fractional progress unchanged.
            charges[faction].count++;
            OnChargesChanged.Call(faction);
        }

        public void RemovePowerCharge(Faction faction)
        {
            charges[faction].count--;
            OnChargesChanged.Call(faction);
        }

        public float GetPowerChargeProgress(Faction faction)
        {
            return charges[faction].progress;
        }

        /// <summary>
        /// Capture gives no progress when the game is not running, when no charges exist yet, when
        /// a faction takes its own field, or when the map option for neutral or for faction fields
        /// disables charging from that kind of field.
        /// </summary>
        public void FactionTakenField(Faction faction, Faction fieldFaction)
        {
            if (!Services.GamePlayService.IsGameOn) return;
            if (charges.Keys.Count == 0) return;
            if (faction == fieldFaction) return;
            if (fieldFaction == Faction.Neutral && !Services.MapModelService.NeutralFieldPowerCharging) return;
            if (fieldFaction != Faction.Neutral && !Services.MapModelService.FactionFieldPowerCharging) return;

            IncreaseCharge(faction);
        }

        /// <summary>
        /// Example: per-field charge 0.6, decreaser 0.5 and 2 charges held give a rate of 0.25 and
        /// an increase of 0.15. With progress 0.9 the sum is 1.05, so the count becomes 3 and the
        /// progress becomes 0.05.
        /// </summary>
        private void IncreaseCharge(Faction faction)
        {
            var charge = charges[faction];
            var decreaseRate = charge.count == 0 ? 1f : GetDecreaseRate(faction);
            var increase = GetIncreaseChargeFor(Services.RacesService.GetRace(faction)) * decreaseRate;

            if (increase + charge.progress >= 1f)
            {
                // The whole part of the sum is added, so a large increase can grant more than one
                // charge at once.
                charge.count += (int)(increase + charge.progress);
            }

            charge.progress = (increase + charge.progress) % 1f;

            OnChargesChanged.Call(faction);
        }

        /// <summary>
        /// Returns the decreaser raised to the number of charges held, so each extra charge
        /// multiplies the gain by the decreaser again; holding none gives 1.
        /// </summary>
        private float GetDecreaseRate(Faction faction)
        {
            var count = charges[faction].count;
            var decreaser = Services.MapModelService.PossessedPowersChargeDecreaser;
            var rate = 1f;

            for (int i = 0; i < count; i++)
            {
                rate *= decreaser;
            }

            return rate;
        }

        /// <summary>
        /// Races without their own setting fall back to the default charge per field.
        /// </summary>
        private float GetIncreaseChargeFor(Race race)
        {
            switch (race)
            {
                case Race.Svarog:
                    return Services.MapModelService.SvarogChargePerField;
                case Race.Devana:
                    return Services.MapModelService.DevanaChargePerField;
                case Race.Nyja:
                    return Services.MapModelService.NyjaChargePerField;
                case Race.Veles:
                    return Services.MapModelService.VelesChargePerField;
                default:
                    return Services.MapModelService.DefaultChargePerField;
            }
        }

        public class PowerCharges
        {
            public int count;
            public float progress;
        }
    }
}
