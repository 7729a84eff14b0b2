/*
 * Declares what the game reads from and does with a unit: its count, morale, reach, field, faction
 * and AI settings, and the calls that move, damage, reinforce and remove it.
 */
using System;
using Rendania.AI.Actions;
using UnityEngine;

public interface IUnit {
    int Id { get; }
    int Count { get; }
    int Morale { get; }
    int Reach { get; }
    bool Used { get; }
    int LastUsedTurn { get; }
    IField Field { get; }
    IFactionMember FactionMember { get; }
    IClickableUnit Clickable { get; }
    UnitAnimator UnitAnimator { get; }
    AIBehaviour Behaviour { get; }
    Vector2Int[] PatrolPath { get; }
    GameObject gameObject { get; }
    Action OnMoveComplete { get; set; }

    /// <summary>
    /// The command's patrol path is never null, and its id is -1 unless the long constructor set
    /// one.
    /// </summary>
    void Setup(UnitSetupCommand command);
    void MoveTo(IField field, Action onComplete);
    void UnitPicked();
    void UnitUnpicked();
    void Enable();
    void Disable();
    void Reinforce(int count, int morale);
    void KillUnits(int count);
    void PercentageDamage(float percentage);
    int GetCombatPoints();
    void ChangeMorale(int change);
    void AddMoraleWithoutLimit(int change);
    void AdjustToZoom(float zoomFactor);
    void Remove();
}
