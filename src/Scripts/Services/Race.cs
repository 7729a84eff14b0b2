/// <summary>
/// The races that factions belong to; None has no AI power in AIPowers.
/// </summary>
public enum Race {
	None,
	Svarog,
	Devana,
	Nyja,
	Veles,
	Neutral
}
