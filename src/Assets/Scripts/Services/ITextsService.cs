/*
 * Declares text lookup by key, optionally with inserted strings, plus the language code.
 */
namespace Rendania.Services {
  public interface ITextsService : IService {

    string CurrentLanguageCode { get; set; }

    string GetText(string key);

    string GetText(string key, params string[] insertions);
  }
}
