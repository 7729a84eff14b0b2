using System.Collections.Generic;
using Rendania.Services;

// A view element that stays locked while any owner holds a lock on it.
public abstract class LockableMB : HexMB, ILockable {
	private readonly HashSet<object> owners = new HashSet<object>();

	public void Lock(object owner) {
		if (owners.Add(owner))
			ValidateLock();
	}

	public void Release(object owner) {
		if (owners.Remove(owner))
			ValidateLock();
	}

	public void SwitchLock(object owner, bool locked) {
		if (locked)
			Lock(owner);
		else
			Release(owner);
	}

	public void ResetLock() {
		owners.Clear();
		ValidateLock();
	}

	public bool IsLocked() {
		return owners.Count > 0;
	}

	protected abstract void ValidateLock();
}
