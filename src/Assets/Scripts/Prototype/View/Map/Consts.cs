// Constants of the game; Field imports Consts.Texts statically.
public static class Consts {
	// Translation keys shared by the scripts (none are named by the first commit).
	public static class Texts {
	}
}
