/*
 * Central asset of graphic references: terrain sprite arrays, per-faction and per-race sprites,
 * difficulty icons, connectable terrain collections, unit and effect prefabs, and the field
 * animator controller.
 */
using Rendania.View;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Hex/Graphic References/Main Graphic References")]
public class GraphicReferences : ScriptableObject
{
    [Header("Sprites")]
    public Sprite[] terrainSprites;
    public Sprite[] waterSprites;
    public Sprite[] mountainSprites;
    public Sprite[] townSprites;
    public Sprite[] capitalSprites;
    /// <summary>
    /// Ribbons, flags, towns and capitals each have one sprite for neutral and one for each of the
    /// four faction colors.
    /// </summary>
    public Sprite RibbonNeutral;
    public Sprite RibbonRed;
    public Sprite RibbonGreen;
    public Sprite RibbonBlue;
    public Sprite RibbonMagneta;
    /// <summary>
    /// Power icons and avatars instead come one per race, plus a neutral entry.
    /// </summary>
    public Sprite PowerIconNeutral;
    public Sprite PowerIconSvarog;
    public Sprite PowerIconNyja;
    public Sprite PowerIconDevana;
    public Sprite PowerIconVeles;
    public Sprite FlagRed;
    public Sprite FlagGreen;
    public Sprite FlagBlue;
    public Sprite FlagMagneta;
    public Sprite FlagNeutral;
    public Sprite AvatarNeutral;
    public Sprite AvatarSvarog;
    public Sprite AvatarNyja;
    public Sprite AvatarDevana;
    public Sprite AvatarVeles;
    public Sprite TownNeutral;
    public Sprite TownRed;
    public Sprite TownGreen;
    public Sprite TownBlue;
    public Sprite TownMagneta;
    public Sprite CapitalNeutral;
    public Sprite CapitalRed;
    public Sprite CapitalGreen;
    public Sprite CapitalBlue;
    public Sprite CapitalMagneta;
    public Sprite CityUpgradeIcon1;
    public Sprite CityUpgradeIcon2;
    public Sprite CityUpgradeIcon3;

    /// <summary>
    /// One icon for each difficulty level: easy, medium and hard.
    /// </summary>
    public Sprite EasyIcon;
    public Sprite MediumIcon;
    public Sprite HardIcon;

	/// <summary>
	/// Connectable terrain sprite sets, each collection tagged with its FieldType.
	/// </summary>
	[Header("Connectable Terrains")]
    public List<ConnectableTerrainCollection> ConnectableTerrains;

    /// <summary>
    /// Unit prefabs: a neutral one and one for each race.
    /// </summary>
    [Header("Units Prefabs")]
    public Unit NeutralUnit;
	public Unit SvarogUnit;
    public Unit DevanaUnit;
    public Unit NyjaUnit;
    public Unit VelesUnit;

    /// <summary>
    /// Effect prefabs for combat results, each race's power, town and capital captures, city
    /// upgrades and unit defence.
    /// </summary>
    [Header("Effects Prefabs")]
    public VisualEffect UnitAttackWonEffect;
    public VisualEffect UnitAttackLostEffect;
    public VisualEffect SvarogPowerEffect;
    public VisualEffect DevanaPowerEffect;
    public VisualEffect NyjaPowerEffect;
    public VisualEffect VelesPowerEffect;
    public VisualEffect TownCapturedEffect;
    public VisualEffect CapitalCapturedEffect;
    public VisualEffect CityUpgradeEffect;
    public VisualEffect UnitDefenceEffect;

    [Header("Animators")]
    public RuntimeAnimatorController fieldAnimator;
}
