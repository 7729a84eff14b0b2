/*
 * Shortcut properties for subclasses. Each access resolves through MainController.Instance and its
 * Services, so nothing is cached and the controller must exist whenever one is read.
 */
namespace Rendania.Services {

  public abstract class Serviceable {

    protected IController Controller {
      get {
        return MainController.Instance;
      }
    }

    protected IServices Services {
      get {
        return Controller.Services;
      }
    }

    protected ISettings Settings {
      get {
        return Controller.Settings;
      }
    }

    protected ICognitoService CognitoService {
      get {
        return Services.CognitoService;
      }
    }

    protected ITurnService TurnService {
      get {
        return Services.TurnService;
      }
    }

    protected IDirectorService DirectorService {
      get {
        return Services.DirectorService;
      }
    }

  }
}
