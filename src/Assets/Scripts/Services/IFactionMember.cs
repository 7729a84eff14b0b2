/// <summary>
/// Something that belongs to a faction, which can be changed and shown.
/// </summary>
public interface IFactionMember {
	Faction Faction { get; set; }

	void DisplayFaction();
}
