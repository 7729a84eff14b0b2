using System.Collections.Generic;

namespace Rendania.Services
{
    // A service that stays locked while any owner holds a lock on it.
    public abstract class LockableService : Service, ILockable
    {
        /// <summary>
        /// Owners are told apart by their Equals and GetHashCode, so one owner holds at most one
        /// lock.
        /// </summary>
        private readonly HashSet<object> owners = new HashSet<object>();

        public void Lock(object owner)
        {
            // ValidateLock runs only when the owner set actually changes, so repeated Lock or
            // Release calls by one owner do nothing more.
            if (owners.Add(owner))
                ValidateLock();
        }

        public void Release(object owner)
        {
            if (owners.Remove(owner))
                ValidateLock();
        }

        public bool IsLocked()
        {
            return owners.Count > 0;
        }

        protected abstract void ValidateLock();
    }
}
