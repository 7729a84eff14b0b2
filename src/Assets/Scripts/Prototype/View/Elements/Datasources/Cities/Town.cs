/*
 * Turns a field into a city that spawns units for its owner. Setup must run first: it caches the
 * field, loads the spawn range from settings through an overridable hook and subscribes to
 * city-taken events. Spawn either creates a new unit on an empty field or tops up the one already
 * there, and capture events swap the sprite and play sound and effect.
 */
using UnityEngine;
using System.Linq;
using Services;

public class Town : HexMB, ICity {
    private int minIncrease;
    private int maxIncrease;

    public Faction Faction => Field.FactionMember.Faction;
	public IField Field { get; private set; }

    /// <summary>
    /// Kept at 1 or more, so a negative change passed to ChengeUnitsIncrease cannot push the
    /// minimum below 1.
    /// </summary>
    public int MinIncrease {
        get => minIncrease;
        protected set => minIncrease = Mathf.Max(
            1,
            value
        );
    }
    /// <summary>
    /// Capped at 99, which also keeps the upgrade stage at most 3.
    /// </summary>
    public int MaxIncrease {
        get => maxIncrease;
        protected set => maxIncrease = Mathf.Min(
            99,
            value
        );
    }

    public void Setup() {
        SetupReferences();
        SetupSettings();
        SetupEvents();
    }

    void SetupReferences() {
        Field = GetComponent<IField>();
    }

    void SetupEvents() {
        CitiesService.OnCityTaken += OnCityCaputred;
    }

    protected virtual void SetupSettings() {
        MinIncrease = Settings.TownMinIncrease;
        MaxIncrease = Settings.TownMaxIncrease;
    }

    public void Spawn() {
		Spawn(RandomUnitsNum());
    }

    public void Spawn(int count) {
        if (count <= 0) return;

        if (UnitsService.FieldIsEmpty(Field))
            SpawnNewUnit(count);
        else
            AddUnits(count);
    }

    void SpawnNewUnit(int count) {
        UnitsPoolService.LoadUnit(
            new UnitSetupCommand(count, Field, Faction),
            RacesService.GetRace(Faction)
        );
    }

    /// <summary>
    /// Only as many units as the field still holds are added, e.g. 3 places left and 5 requested
    /// adds 3.
    /// </summary>
    void AddUnits(int count) {
        var left = UnitsService.FieldCapacityLeft(Field);
        var adjustedCount = Mathf.Min(left, count);
        UnitsService.AddUnits(Field, adjustedCount);
    }

    int RandomUnitsNum() => CitiesService.GetSpawnAmount(this);

    public void ChengeUnitsIncrease(int change) {
        MinIncrease += change;
        MaxIncrease += change;
        Field.ShowUpgrade(CalculateUpgradeStage());
    }

    /// <summary>
    /// Stage from MaxIncrease: 40 gives 1, 60 gives 2, 75 or more gives 3.
    /// </summary>
    private int CalculateUpgradeStage() {
        if (MaxIncrease < 50) return 1;
        if (MaxIncrease < 75) return 2;
        return 3;
    }

    /// <summary>
    /// Every town receives every city-taken event, so it first filters for its own field; the
    /// sprite changes even when captured is false, but sound and effect follow only a capture.
    /// </summary>
    void OnCityCaputred(IField field, Faction attackerFaction, bool captured) {
        if (field != Field) return;

        AdjustSprite(attackerFaction);

        if (!captured) return;

        PlayCapturedSound();

        ShowCapturedEffect();
    }

    void AdjustSprite(Faction attackerFaction) {
        if (!Field.HaveStaticSprite)
            Field.SpriteRenderer.sprite = GetSprite(attackerFaction);
    }

    protected virtual Sprite GetSprite(Faction attackerFaction) {
        return AssetsReferences.GetTownFor(attackerFaction);
    }

    protected virtual void ShowCapturedEffect() {
        EffectsPoolService.ShowEffect(EffectType.TownCaptured, transform);
    }

    /// <summary>
    /// Picks the empty-city sound when the city's faction at this moment is neutral.
    /// </summary>
    private void PlayCapturedSound() {
        var sound = Faction == Faction.Neutral
            ? SoundReferences.UnitEmptyCityCapture
            : SoundReferences.UnitCityCapture;

        SoundsManager.PlaySoundEffect(sound);
    }
}
