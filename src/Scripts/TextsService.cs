/*
 * Looks up translations through I2 Localization's LocalizationManager; in development builds a
 * missing or empty translation comes back as the key wrapped in exclamation marks.
 */
using System;
using I2.Loc;

namespace Rendania.Services {
  public class TextsService : Service, ITextsService {

    public string CurrentLanguageCode {
      get { return LocalizationManager.CurrentLanguageCode; }
      set { LocalizationManager.CurrentLanguageCode = value; }
    }


    public string GetText(string key) {
      string value = LocalizationManager.GetTranslation(key);
      if (Settings.DevelopmentBuild && string.IsNullOrEmpty(value)) {
        return $"!{key}!";
      }
      return value;
      
    }

    public string GetText(string key, params string[] insertions) {
      // Insertions are name/value pairs, so an odd count throws; for example, ("progress","3")
      // turns "{progress}/5" into "3/5".
      if (insertions.Length % 2 == 1)
        throw new Exception($"Wrong parameters for {key}");

      return ReplaceInsertions(GetText(key), insertions);
    }

    string ReplaceInsertions(string text, string[] insertions) {
      for (int i = 0; i < insertions.Length - 1; i += 2) {
        text = text.Replace("{" + insertions[i] + "}", insertions[i + 1]);
      }
      return text;
    }

  }
}
