/*
 * Groups localization term keys as string constants, nested by screen or game area, so callers
 * pass a compile-time key instead of a literal. Each value is a slash-separated path whose leading
 * segments mirror the nested class name. For example, Moves under GameHUD is Game/HUD/Moves.
 * Changing a value changes the key for every caller that uses the constant, while renaming a
 * member only breaks compilation.
 */
namespace I2.Loc
{
	public static class ScriptTerms
	{
		/// <summary>
		/// Keys directly under the Game path, with no further sub-path.
		/// </summary>
		public static class Game
		{
			public const string Morale = "Game/Morale";
			public const string Units = "Game/Units";
		}
		/// <summary>
		/// The class name joins the two path segments Game and HUD into one identifier.
		/// </summary>
		public static class GameHUD
		{
			public const string Moves = "Game/HUD/Moves";
			public const string Turn = "Game/HUD/Turn";
		}
		/// <summary>
		/// The HotSeat_ and Single_ prefixes give one key per play mode for the same PickCapital
		/// suffix.
		/// </summary>
		public static class GameInfoBanner
		{
			public const string HotSeat_PickCapital = "Game/InfoBanner/HotSeat_PickCapital";
			public const string Single_PickCapital = "Game/InfoBanner/Single_PickCapital";
		}
		public static class GameYourTurnBanner
		{
			public const string Title = "Game/YourTurnBanner/Title";
		}
		public static class Screens
		{
			public const string Back = "Screens/Back";
			public const string Play = "Screens/Play";
			public const string TapToContinue = "Screens/TapToContinue";
		}
		/// <summary>
		/// Holds six keys, three modes (Campaign, HotSeat, Single) times two outcomes (PlayerLost,
		/// PlayerWon), spelled alike apart from those two parts.
		/// </summary>
		public static class ScreensGameResults
		{
			public const string Campaign_PlayerLost = "Screens/GameResults/Campaign_PlayerLost";
			public const string Campaign_PlayerWon = "Screens/GameResults/Campaign_PlayerWon";
			public const string HotSeat_PlayerLost = "Screens/GameResults/HotSeat_PlayerLost";
			public const string HotSeat_PlayerWon = "Screens/GameResults/HotSeat_PlayerWon";
			public const string Single_PlayerLost = "Screens/GameResults/Single_PlayerLost";
			public const string Single_PlayerWon = "Screens/GameResults/Single_PlayerWon";
		}
		public static class ScreensGoals
		{
			public const string Title = "Screens/Goals/Title";
		}
		public static class ScreensHUD
		{
			public const string NextMap = "Screens/HUD/NextMap";
		}
		public static class ScreensLoading
		{
			public const string LoadingText = "Screens/Loading/LoadingText";
		}
		/// <summary>
		/// Keys three path levels deep, Screens/Loading/Tips, folded into one class name.
		/// </summary>
		public static class ScreensLoadingTips
		{
			public const string CapitalCapture = "Screens/Loading/Tips/CapitalCapture";
			public const string DevanaPower = "Screens/Loading/Tips/DevanaPower";
			public const string HallOfFame = "Screens/Loading/Tips/HallOfFame";
			public const string Morale = "Screens/Loading/Tips/Morale";
			public const string NyjaPower = "Screens/Loading/Tips/NyjaPower";
			public const string RankedRules = "Screens/Loading/Tips/RankedRules";
			public const string SvarogPower = "Screens/Loading/Tips/SvarogPower";
			public const string Tooltips = "Screens/Loading/Tips/Tooltips";
			public const string VelesPower = "Screens/Loading/Tips/VelesPower";
		}
		public static class ScreensMenu
		{
			public const string Hotseat = "Screens/Menu/Hotseat";
			public const string QuickPlay = "Screens/Menu/QuickPlay";
			public const string Ranked = "Screens/Menu/Ranked";
			public const string Tutorial = "Screens/Menu/Tutorial";
		}
		/// <summary>
		/// RaceLocked also appears under ScreensRanked with a different path, so the two constants
		/// are distinct keys despite the shared member name.
		/// </summary>
		public static class ScreensPickScreen
		{
			public const string Ability = "Screens/PickScreen/Ability";
			public const string DevanaDesc = "Screens/PickScreen/DevanaDesc";
			public const string Difficulty = "Screens/PickScreen/Difficulty";
			public const string HotSeatDesc = "Screens/PickScreen/HotSeatDesc";
			public const string NyjaDesc = "Screens/PickScreen/NyjaDesc";
			public const string Patrons = "Screens/PickScreen/Patrons";
			public const string PlayerNum = "Screens/PickScreen/PlayerNum";
			public const string RaceLocked = "Screens/PickScreen/RaceLocked";
			public const string SvarogDesc = "Screens/PickScreen/SvarogDesc";
			public const string VelesDesc = "Screens/PickScreen/VelesDesc";
		}
		public static class ScreensRanked
		{
			public const string Loading = "Screens/Ranked/Loading";
			public const string LoadingFailed = "Screens/Ranked/LoadingFailed";
			public const string RaceLocked = "Screens/Ranked/RaceLocked";
			public const string RankingDesc = "Screens/Ranked/RankingDesc";
			public const string Title = "Screens/Ranked/Title";
		}
	}
}
