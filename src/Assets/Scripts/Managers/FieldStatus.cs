// How a field looks to a faction that wants to move a unit onto it.
public enum FieldStatus {
	Empty,
	Free,
	Friendly,
	Enemy,
	Occupied,
	Unreachable
}
