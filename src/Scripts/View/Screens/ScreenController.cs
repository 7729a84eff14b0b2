using UnityEngine;

namespace Rendania.View
{
    // A screen of the menu scene; it reaches the others through the ScreensManager above it.
    public abstract class ScreenController : HexMB
    {
        IScreensManager manager;

        protected IScreensManager screensManger => manager ?? (manager = FindManager());

        IScreensManager FindManager()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.GetComponent<IScreensManager>();
                if (found != null) return found;
            }

            return null;
        }
    }
}
