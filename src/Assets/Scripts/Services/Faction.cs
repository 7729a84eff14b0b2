/*
 * Declares the faction enum and helpers around it. A component base stores a serialized faction
 * and maps factions to colors from the settings. A comparer compares and hashes factions by their
 * integer value. An extension returns each faction's localized name.
 */
using Rendania.Model;
using Rendania.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum Faction {
	None,
	Neutral,
	Red,
	Green,
	Blue,
	Magenta
}

public class FactionMember : HexMB, IFactionMember {

	public FactionMember() {
	}

	[SerializeField]
	private Faction faction;
	public Faction Faction { get => faction; set => faction = value; }

	/// <summary>
	/// Empty hook that subclasses override to show their faction.
	/// </summary>
	public virtual void DisplayFaction() {
	}

	/// <summary>
	/// The color comes from the parameter, not the stored Faction. Only the four colored factions
	/// have colors; None and Neutral throw NotImplementedException.
	/// </summary>
	public Color FactionColor(Faction faction) {
		switch (faction) {
			case Faction.Red:
				return Controller.Settings.RedFactionColor;
			case Faction.Green:
				return Controller.Settings.GreenFactionColor;
			case Faction.Blue:
				return Controller.Settings.BlueFactionColor;
			case Faction.Magenta:
				return Controller.Settings.MagnetaFactionColor;
			default:
				throw new NotImplementedException("No color implemented for: " + faction);
		}
	}
}

public struct FactionComparer : IEqualityComparer<Faction> {

	public bool Equals(Faction x, Faction y) => x == y;

	/// <summary>
	/// Hashes to the enum's integer value; for example, Blue gives 4.
	/// </summary>
	public int GetHashCode(Faction obj) => (int)obj;
}

public static class FactionExtension {
	/// <summary>
	/// Neutral and the four colored factions use localized strings; None and any other value return
	/// the literal "None".
	/// </summary>
	public static string Translate(this Faction faction) {
		switch (faction) {
			case Faction.Neutral:
				return I2.Loc.ScriptLocalization.Game.Neutral;
			case Faction.Red:
				return I2.Loc.ScriptLocalization.Game.Red;
			case Faction.Green:
				return I2.Loc.ScriptLocalization.Game.Green;
			case Faction.Blue:
				return I2.Loc.ScriptLocalization.Game.Blue;
			case Faction.Magenta:
				return I2.Loc.ScriptLocalization.Game.Magenta;
			default:
				return "None";
		}
	}
}
