/*
 * Shows a tooltip once a press is held. Pointer down starts a timer of the settings' triggerTime;
 * when it fires, the buttons in toBlock are blocked and ToolTipsService shows the tooltip. Pointer
 * up cancels a pending timer and hides the tooltip. Subclasses choose the content by overriding
 * GetSettings.
 */
using Rendania.ScriptableObjects;
using System;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rendania.View
{
    public class ToolTipTrigger : HexMB
    {
        public ToolTipInfo defaultSettings;
        public HexButton[] toBlock;

        /// <summary>
        /// Handle to the pending show timer, disposed on pointer up so a short tap never shows a
        /// tooltip.
        /// </summary>
        System.IDisposable showRoutine;

        public ToolTipTrigger():base()
        {
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            showRoutine = RXService
                .Timer(GetSettings().triggerTime)
                .Subscribe(ShowToolTip);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            showRoutine?.Dispose();
            Hide();
        }

        private void Hide()
        {
            ToolTipsService.HideToolTip(this);
            if(toBlock.Length > 0)
            {
                // The buttons stay blocked one more frame after release before UnblockButtons
                // clears them.
                RXService.TimerFrame(1).Subscribe(UnblockButtons);
            }
        }

        private void UnblockButtons(long delta)
        {
            SwitchButtons(false);
        }

        protected virtual void ShowToolTip(long delta)
        {
            SwitchButtons(true);
            ToolTipsService.ShowToolTip(this, GetSettings());
        }

        private void SwitchButtons(bool blocked)
        {
            for(int i = 0; i < toBlock.Length; i++)
            {
                toBlock[i].blocked = blocked;
            }
        }

        /// <summary>
        /// Disabling the object unblocks every button in toBlock.
        /// </summary>
        private void OnDisable()
        {
            SwitchButtons(false);
        }

        protected virtual ToolTipInfo GetSettings()
        {
            return defaultSettings;
        }
    }
}
