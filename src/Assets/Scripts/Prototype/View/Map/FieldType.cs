/// <summary>
/// The terrain kinds a map field can have, town and capital included.
/// </summary>
public enum FieldType {
	Grass,
	Water,
	Mountain,
	Town,
	Capital,
	Forest,
	Snow
}
