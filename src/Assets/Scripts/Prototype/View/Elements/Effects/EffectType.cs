// One per effect prefab of GraphicReferences.
public enum EffectType {
	/// <summary>
	/// Members are numbered from zero in this order, so appending keeps the existing values.
	/// </summary>
	UnitAttackWon,
	UnitAttackLost,
	SvarogPower,
	DevanaPower,
	NyjaPower,
	VelesPower,
	TownCaptured,
	CapitalCaptured,
	CityUpgrade,
	UnitDefence
}
