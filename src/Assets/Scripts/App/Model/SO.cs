/*
 * Base ScriptableObject giving subclasses shortcuts to the controller singleton, its services and
 * the text service.
 */
using Rendania.Controller;
using Rendania.Services;
using UnityEngine;

namespace Rendania.Model {
  public class SO : ScriptableObject {
    protected IController Controller => MainController.Instance;
    protected IServices Services => this.Controller.Services;
    protected ITextsService TextsService => this.Services.TextsService;
  }
}
