// Stand-in for I2 Localization's LocalizationManager: translations from the game's terms file
// <Application.dataPath>/Resources/I2Languages.json, {"Languages":["en",...],"Terms":{"Some/Term":["text",...],...}}.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc {
  public static class LocalizationManager {
    class TermsFile {
      public List<string> Languages { get; set; } = new List<string>();
      public Dictionary<string, List<string>> Terms { get; set; } = new Dictionary<string, List<string>>();
    }

    static TermsFile terms;
    static string termsPath;

    // Chooses the column of the terms file; a code the file lacks translates nothing.
    public static string CurrentLanguageCode { get; set; } = "en";

    // The term's text in the current language, or null when the term or its text is missing (as I2 answers).
    public static string GetTranslation(string Term) {
      var path = Path.Combine(Application.dataPath, "Resources", "I2Languages.json");
      if (terms == null || termsPath != path) {
        terms = JsonSerializer.Deserialize<TermsFile>(File.ReadAllText(path));
        termsPath = path;
      }
      int column = terms.Languages.IndexOf(CurrentLanguageCode);
      return Term != null && column >= 0 && terms.Terms.TryGetValue(Term, out var texts) && column < texts.Count
        ? texts[column] : null;
    }
  }
}
