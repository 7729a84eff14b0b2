/*
 * Routes a power activation to the handler for the current race. On the button path,
 * PowerButtonUsed adds charge removal to the callback; Svarog and Devana finish at once, while
 * Nyja and Veles wait for the player to pick a target. The Use methods apply a power straight to a
 * given target and remove the charge whatever result is reported. Removing a charge records the
 * faction in LastPowerUsage and raises OnPowerUsed.
 */
using System;
using Rendania;
using Rendania.Services;

public class RacesPowersManager : IRacesPowersManager {
    IServices services;

    public RacesPowersManager(IServices services) {
        this.services = services;
        LastPowerUsage = new PowerUsage();
    }

    public Action OnPowerUsed { get; set; }
    public PowerUsage LastPowerUsage { get; private set; }
    public void PowerButtonUsed (Action<bool> onComplete) {
        Race race = services.RacesService.GetRace(services.TurnService.Current);
        // Added after the caller's callback, so it runs second. The charge is removed and
        // GameStatsService.PowerUsage counted only when true is reported.
        onComplete += RemovePowerCharge;
        ManagePowerForRace(race, onComplete);
    }

    void RemovePowerCharge(bool powerUsed) {
        if(powerUsed) {
            services.GameStatsService.PowerUsage++;
            RemovePowerCharge();
        }
    }

    /// <summary>
    /// Uses the faction current at completion time. LastPowerUsage is one object overwritten on
    /// each use.
    /// </summary>
    void RemovePowerCharge() {
        var faction = services.TurnService.Current;
        services.RacesService.RemovePowerCharge(faction);
        LastPowerUsage.faction = faction;
        OnPowerUsed.Call();
    }

    void ManagePowerForRace(Race race, Action<bool> onComplete) {
        switch(race) {
        case Race.Svarog:
            ManageSvarogPower(onComplete);
            break;
        case Race.Devana:
            ManageDevanaPower(onComplete);
            break;
        case Race.Nyja:
            ManageNyjaPower(onComplete);
            break;
        case Race.Veles:
            ManageVelesPower(onComplete);
            break;
        default:
            // Any race other than these four throws.
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Raises the current faction's morale and lowers every enemy's morale, then completes at once
    /// with true.
    /// </summary>
    void ManageSvarogPower(Action<bool> onComplete) {
        services.MoraleService.GrantExtraMorale(services.TurnService.Current, services.MapModelService.SvarogPowerMoraleGrowth);
        services.MoraleService.ReduceEnemiesMorale(services.TurnService.Current, services.MapModelService.SvarogPowerMoraleReduction);
        services.UnitsService.GetAllUnits(services.TurnService.Current).ForEach(u => u.UnitAnimator.ShowSvarogPower());
        services.Controller.SoundsManager.PlaySoundEffect(services.Controller.SoundReferences.SkillRest);
        onComplete(true);
    }

    /// <summary>
    /// Every city owned by the current faction spawns DevanaPowerUnitsGrowth units and shows the
    /// effect; selectable units are then refreshed.
    /// </summary>
    void ManageDevanaPower(Action<bool> onComplete) {
        var cities = services.CitiesService.Cities.FindAll(c => c.Faction == services.TurnService.Current);
        for(var i = 0; i < cities.Count; i++) {
            cities[i].Spawn(services.MapModelService.DevanaPowerUnitsGrowth);
            services.EffectsPoolService.ShowEffect(EffectType.DevanaPower, cities[i].Field.Transform, false);
        }
        services.Controller.SoundsManager.PlaySoundEffect(services.Controller.SoundReferences.SkillRest);
        services.SelectorService.ShowAviableUnits();
        onComplete(true);
    }

    void ManageNyjaPower(Action<bool> onComplete) {
        new NyjaPowerManager(services, onComplete).ManagePower();
    }

    void ManageVelesPower(Action<bool> onComplete) {
        new VelesPowerManager(services, onComplete).ManagePower();
    }


    public void UseSvarogPower(Action onComplete) => ManageSvarogPower(PowerUseageCompleted(onComplete));
    public void UseDevanaPower(Action onComplete) => ManageDevanaPower(PowerUseageCompleted(onComplete));
    public void UseNyjaPower(Action onComplete, IUnit unit) => new NyjaPowerManager(services, PowerUseageCompleted(onComplete)).UsePower(unit);
    public void UseVelesPower(Action onComplete, IField cityField) => new VelesPowerManager(services, PowerUseageCompleted(onComplete)).UsePower(cityField);

    /// <summary>
    /// The reported bool is ignored, so the charge is removed even on false, and GameStatsService
    /// is not counted on this path.
    /// </summary>
    Action<bool> PowerUseageCompleted(Action onComplete) {
        return completed => {
            RemovePowerCharge();
            onComplete();
        };
    }
}

public class PowerUsage {
    public Faction faction;
}
