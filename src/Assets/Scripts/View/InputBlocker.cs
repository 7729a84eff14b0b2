using UnityEngine;

namespace Rendania.View
{
    // Covers the map while any owner locks it (the director's input locks): the blocker catches the clicks.
    public class InputBlocker : LockableMB
    {
        public GameObject blocker;

        protected override void ValidateLock()
        {
            blocker.SetActive(IsLocked());
        }
    }
}
