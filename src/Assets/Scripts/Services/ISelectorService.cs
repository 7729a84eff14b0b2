/*
 * Declares click handling for units and fields, showing and hiding available units, and unpicking.
 */
using Rendania;
using Rendania.Services;

namespace Rendania.Services {
  public interface ISelectorService : IService {
    bool UnitInAction();

    void UnitClicked(IUnit unit);

    void FieldClicked(IField field);

    void ShowAviableUnits();

    void HideAviableUnits();

    void UnpickUnit();
  }
}
