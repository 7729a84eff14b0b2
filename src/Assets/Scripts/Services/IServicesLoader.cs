/*
 * Declares a single Load call for bringing up the services.
 */
namespace Rendania.Services {
  public interface IServicesLoader {
    void Load();
  }
}
