/*
 * The three map sizes; as integers Small is 0 and Large is 2.
 */
namespace Rendania.Model {
  public enum MapSize {
    Small,
    Medium,
    Large
  }
}
