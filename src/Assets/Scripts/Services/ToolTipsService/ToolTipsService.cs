/*
 * Keeps at most one tooltip per owner object, creating it from the prefab in the settings under
 * the assigned parent and destroying it on hide.
 */
using System.Collections.Generic;
using Rendania.ScriptableObjects;
using Rendania.View;
using UnityEngine;

namespace Rendania.Services
{
    public class ToolTipsService : Service, IToolTipsService
    {
        private Dictionary<Object, ToolTip> displayed = new Dictionary<Object, ToolTip>();

        #region Assignables

        /// <summary>
        /// Must be assigned before the first ShowToolTip, because it is the parent for every new
        /// tooltip.
        /// </summary>
        public Transform ToolTipsParent { private get; set; }

        #endregion

        public void ShowToolTip(Object owner, ToolTipInfo settings)
        {
            // A repeated show for the same owner is ignored, even with different settings, until
            // that owner's tooltip is hidden.
            if (displayed.ContainsKey(owner)) return;

            var toolTip = Object.Instantiate(settings.prefab, ToolTipsParent);
            toolTip.Setup(settings);
            displayed.Add(owner, toolTip);
        }

        public void HideToolTip(Object owner)
        {
            if (!displayed.ContainsKey(owner)) return;

            Destroyer.Destroy(displayed[owner].gameObject);
            displayed.Remove(owner);
        }
    }
}
