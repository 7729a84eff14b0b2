/// <summary>
/// A city on a field: its faction, its unit increase bounds and its spawning.
/// </summary>
public interface ICity {
    Faction Faction { get; }
    IField Field { get; }
    int MinIncrease { get; }
    int MaxIncrease { get; }

    void Spawn();
    void Spawn(int count);
    void ChengeUnitsIncrease(int change);
}
