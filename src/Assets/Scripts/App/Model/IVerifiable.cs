namespace Rendania.Model {
  // A record the database keeps under its Id; IsValid tells whether it may replace the stored one.
  public interface IVerifiable {
    string Id { get; }

    bool IsValid(IVerifiable toReplace);
  }
}
