/*
 * Answers movement questions on the field map: shortest weighted paths, paths cut to a movement
 * budget, whether a target is within reach, and grid distance. PathTo runs Dijkstra, where
 * entering a field costs its MovementCost plus 3 when units stand on it. It skips fields that are
 * inaccessible, and fields that are full and held by the mover's faction. InRange first rejects
 * targets whose grid distance exceeds reach, and only then runs a path search.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Rendania;

namespace Rendania.Services { 
    public class PathFindingService : Service, IPathFindingService {

        public bool InRange(FieldsMap<IField> map, IField from, IField to, int reach)
        {
            if (Distance(from, to) > reach) {
                return false;
            }
            return CalculateIfInRange(map, from, to, reach);
        }

        private bool CalculateIfInRange(FieldsMap<IField> map, IField from, IField to, int reach)
        {
            List<IField> path = PathTo(map, from, to);
            if (path == null) {
                return false;
            }
            // Drops the starting field. If only the target is left (an adjacent target) or nothing
            // is left (from equals to), any positive reach is enough.
            path.Remove(path.First());
            if (path.Count <= 1) {
                return reach > 0;
            }
            // The target's own cost is excluded and only the fields in between count; for example,
            // two middle fields costing 1 and 2 sum to 3, so reach 4 passes and reach 3 fails.
            path.Remove(path.Last());
            return reach - SumMovementCost(path) > 0;
        }

        /// <summary>
        /// Dijkstra
        /// </summary>
        public List<IField> PathTo(FieldsMap<IField> fieldsMap, IField from, IField to)
        {
            if (from == to) {
                return new List<IField> {from};
            }
            // The mover's faction is the starting field's faction, and it decides which full
            // fields can still be passed.
            Faction movingFaction = from.FactionMember.Faction;
            Dictionary<IField, float> dist = new Dictionary<IField, float>();
            Dictionary<IField, IField> prev = new Dictionary<IField, IField>();
            List<IField> remainingFields = new List<IField>();
            
            dist[from] = 0;    // Distance from source to source
            prev[from] = null;  // Previous node in optimal path initialization

            // Initialization
            foreach (IField field in fieldsMap.fields)
            {
                if (field != from)
                {
                    dist[field] = Mathf.Infinity;
                    prev[field] = null;
                }

                remainingFields.Add(field);             // All nodes initially in Q (unvisited nodes)
            }

            while (remainingFields.Count > 0)
            {
                // A linear scan for the smallest tentative distance. Unreached fields stay at
                // infinity, so when the target is unreachable the loop runs until the target is
                // picked at infinity, with its prev still null.
                IField current = remainingFields.Aggregate((f1, f2) => dist[f2] < dist[f1] ? f2 : f1);

                if (current == to) {
                    break;                              // Stop when target found
                }

                remainingFields.Remove(current);             // remove current from remaining nodes.

                foreach (IField neighbor in current.nearbyFields)
                {
                    if(!FieldIsAccessible(neighbor, movingFaction)) {
                        continue;                      // Skip to the next neighbor
                    }

                    // The cost of a step is paid for the field being entered, not the field being
                    // left.
                    float dista = dist[current] + neighbor.MovementCost + GetExtraFieldCost(neighbor);
                    if (dista < dist[neighbor])
                    {
                        dist[neighbor] = dista;               // Update distance
                        prev[neighbor] = current;             // Update previous
                    }
                }
            }


            // Return reverse path
            if (prev[to] == null) {
                Log.Warning("No way from  " + from + " to " + to);
                return null;
            }
            List<IField> path = new List<IField>();
            IField target = to;
            while (target != null)
            {
                path.Add(target);
                target = prev[target];
            }
            path.Reverse();
            return path;
        }

        private int GetExtraFieldCost(IField field)
        {
            return Services.UnitsService.FieldIsEmpty(field)
                ? 0
                : 3;
        }

        private bool FieldIsAccessible(IField field, Faction movingFaction)
        {
            return field.Accessible
                   && (field.FactionMember.Faction != movingFaction
                       || !Services.UnitsService.FieldIsFull(field));
        }


        /// <summary>
        /// Same as PathTo but limited by moves.
        /// It also includes the starting field.
        /// </summary>
        public List<IField> PartialPathTo(FieldsMap<IField> map, IField from, IField to, int reach)
        {
            // Walks from index 1, adding each field's cost until the total reaches reach, and
            // still includes the field that meets or passes it. For example, with field costs 1,
            // 2, 1 after the start and reach 2, the result is the start plus the first two fields;
            // reach 0 gives the start alone.
            List<IField> path = PathTo(map, from, to);
            if (path == null) {
                return null;
            }
            int tmpDist = 0;
            int i = 1;
            while (tmpDist < reach && i < path.Count) {
                IField field = path[i];
                tmpDist += field.MovementCost + GetExtraFieldCost(field);
                i++;
            }

            return path.GetRange(0, i);
        }


        /// <summary>
        /// Counts steps on a column-offset grid, where moving across columns covers some rows for
        /// free. Moving one column with deltaY 1 gives 1 from an odd column and 2 from an even
        /// column.
        /// </summary>
        public int Distance(IField from, IField to)
        {
            int deltaX = to.X - from.X;
            int deltaY = to.Y - from.Y;

            int aDeltaX = Mathf.Abs(deltaX);
            int aDeltaY = Mathf.Abs(deltaY);

            if ((deltaY < 0) ^ ((from.X & 1) == 1)) { 
                aDeltaY = Mathf.Max(0, aDeltaY - (aDeltaX + 1) / 2); // add diagonal moves to aDeltaY if possible
            } else {
                aDeltaY = Mathf.Max(0, aDeltaY - aDeltaX / 2);
            }

            return aDeltaX + aDeltaY;
        }
            
        private int SumMovementCost(List<IField> path)
        {
            int result = 0;
            for (int i = 0; i < path.Count; i++) {
                result += path[i].MovementCost + GetExtraFieldCost(path[i]);
            }
            return result;
        }
    }
}
