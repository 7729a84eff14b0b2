// Constants of the game; Field imports Consts.Texts statically.
public static class Consts {
	// Translation keys shared by the scripts.
	public static class Texts {
	}
}
