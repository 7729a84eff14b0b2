using System;

public interface IClickableUnit : IClickable
{
    void AddListner(Action<IUnit> onClick);
    void RemoveListner(Action<IUnit> onClick);
}
