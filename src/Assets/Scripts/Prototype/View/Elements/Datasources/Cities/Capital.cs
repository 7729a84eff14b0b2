/*
 * City variant that reads the capital spawn settings and uses capital sprites and the
 * capital-captured effect, keeping all other Town behaviour.
 */
using UnityEngine;
using Services;

public class Capital : Town {
    protected override void SetupSettings() {
        MinIncrease = Settings.CapitalMinIncrease;
        MaxIncrease = Settings.CapitalMaxIncrease;
    }

    protected override Sprite GetSprite(Faction attackerFaction) {
        return AssetsReferences.GetCapitalFor(attackerFaction);
    }

    protected override void ShowCapturedEffect() {
        EffectsPoolService.ShowEffect(EffectType.CapitalCaptured, transform);
    }
}
