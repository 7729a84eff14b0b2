/*
 * A ranked result: its score, its difficulty as a number and a timestamp.
 */
namespace Rendania.Model {
  public interface IRankedScore {
    int Score { get; }
    int Difficulty { get; }
    long TimeStamp { get; }
  }
}
