/*
 * Base popup whose Close hides the object, reports it to PopupsService and then destroys it.
 */
using UnityEngine;

public class Popup : HexMB
{
    public virtual void Close()
    {
        gameObject.SetActive(false);
        PopupsService.PopupClosed(this);
        Destroy(gameObject);
    }
}
