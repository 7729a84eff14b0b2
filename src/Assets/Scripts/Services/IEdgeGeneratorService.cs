/*
 * Declares choosing an EdgeSprite for one map field.
 */
using Rendania;

namespace Rendania.Services {
  public interface IEdgeGeneratorService : IService {
    EdgeSprite GetFieldSprite(IField field);
  }
}
