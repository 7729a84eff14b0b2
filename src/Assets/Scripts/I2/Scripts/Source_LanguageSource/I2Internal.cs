/*
 * Declares the localization enums. TranslationFlag and eLanguageDataFlags are bit flags, so their
 * values combine with bitwise OR.
 */
using System;

namespace I2.Loc
{
	public enum ePluralType : int { Zero, One, Two, Few, Many, Plural };

	[Flags]
	public enum TranslationFlag : byte { Normal = 0x01, AutoTranslated = 0x02 }

	[Flags]
	public enum eLanguageDataFlags : int { DISABLED = 0x01, KEEP_LOADED = 0x02, NOT_LOADED = 0x04 }

	public enum eSpreadsheetUpdateMode { None, Replace, Merge, AddNewTerms }
}
