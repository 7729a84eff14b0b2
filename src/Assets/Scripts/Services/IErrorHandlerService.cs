/*
 * Names a service type that adds nothing to IService.
 */
namespace Rendania.Services {
  public interface IErrorHandlerService : IService {
  }
}
