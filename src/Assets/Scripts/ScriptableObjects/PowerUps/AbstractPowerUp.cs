/*
 * Base for power-up assets: TryConsume applies a subclass's Consume to a field, and CompareTo
 * orders power-ups by descending chanceFactor. PowerUpUsage records which faction consumed a
 * power-up and where.
 */
using Rendania.Services;
using System;
using UnityEngine;

namespace ScriptableObjects.PowerUps
{
    public abstract class PowerUp : ScriptableObject, IComparable<PowerUp>
    {
        public GameObject prefab;
        public int chanceFactor;
        public PowerUpType type;
        public bool neutralAvailable;

        public void TryConsume(IServices services, IField field)
        {
            // Neutral-owned fields get the effect only when neutralAvailable is set.
            if (field.FactionMember.Faction != Faction.Neutral || neutralAvailable)
                Consume(services, field);
        }

        public abstract void Consume(IServices services, IField field);

        public int CompareTo(PowerUp other)
        {
            // The operands are swapped so higher factors sort first: 5 against 2 gives
            // 2.CompareTo(5), which is negative.
            return other.chanceFactor.CompareTo(this.chanceFactor);
        }

        public override string ToString()
        {
            return type.ToString();
        }
    }

    public class PowerUpUsage
    {

        public PowerUpUsage(Faction faction, Vector2Int field)
        {
            this.faction = faction;
            this.field = field;
        }

        public Faction faction;
        public Vector2Int field;
    }
}
