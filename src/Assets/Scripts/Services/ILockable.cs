namespace Rendania.Services {
  // Something that stays locked while any owner holds a lock on it.
  public interface ILockable {
    void Lock(object owner);

    void Release(object owner);

    bool IsLocked();
  }
}
