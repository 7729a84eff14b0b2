/*
 * Lets race-keyed dictionaries compare and hash Race values directly by their integer value.
 */
using System.Collections.Generic;

public struct RaceComparer : IEqualityComparer<Race>
{
    public bool Equals(Race x, Race y)
    {
        return x == y;
    }

    public int GetHashCode(Race obj)
    {
        return (int) obj;
    }
}
