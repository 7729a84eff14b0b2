/*
 * Unit tuning asset. It holds the easing choices for movement and attack, the morale impact, a
 * maximum count of 99 by default, and the movement and attack speeds. The two effect times are
 * kept between 0.1 and 1 in the inspector.
 */
using Rendania.Controller;
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Hex/Settings/UnitInfo")]
public class UnitInfo : ScriptableObject {
	public EasingFunc MovementEasing;
	public EasingFunc AttackEasing;
	public float MoraleImpact = 1.5f;
	public int MaxCount = 99;
	public float MovementSpeed = 3f;
	public float AttackSpeed = 3f;
	[Range(0.1f, 1f)]
	public float AttackWonEffectTime = 0.85f;
	[Range(0.1f, 1f)]
	public float AttackLostEffectTime = 0.85f;
}
