/*
 * Gives the faction names as static properties, each asking I2 Localization's LocalizationManager
 * for its Game/ term on every read, so the text follows the current language.
 */
namespace I2.Loc
{
	public static class ScriptLocalization
	{
		public static class Game
		{
			public static string Neutral { get { return LocalizationManager.GetTranslation("Game/Neutral"); } }
			public static string Red { get { return LocalizationManager.GetTranslation("Game/Red"); } }
			public static string Green { get { return LocalizationManager.GetTranslation("Game/Green"); } }
			public static string Blue { get { return LocalizationManager.GetTranslation("Game/Blue"); } }
			public static string Magenta { get { return LocalizationManager.GetTranslation("Game/Magenta"); } }
		}
	}
}
