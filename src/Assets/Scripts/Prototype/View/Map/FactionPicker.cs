/*
 * Lets the player choose a faction by clicking a field. On Start it adds a pulsing Animator and
 * registers for clicks from the Collider child; the first click stops the pulse, marks it picked
 * and reports the field's faction and the field to the callback from SetUp. CleanStateAndDestroy
 * undoes this, destroying the component at once and the Animator one frame later.
 */
using System;
using Services;
using UnityEngine;
using UniRx;

namespace Rendania.View {
    public class FactionPicker : HexMB {
        public bool picked;
        Action<Faction, IField> onClick;
        Animator animator;

        void Start() {
            SetUpAnimator();
            InputDistributor collider = this.GetComponentInChild<InputDistributor>("Collider");
            collider.pointerClick.Add(this);
        }

        void SetUpAnimator() {
            animator = gameObject.AddComponent<Animator>();
            animator.runtimeAnimatorController = AssetsReferences.GetFieldAnimator();
            animator.SetTrigger("Pulse");
        }

        public void SetUp(Action<Faction, IField> onClick) {
            this.onClick = onClick;
        }

        /// <summary>
        /// Later clicks are ignored once picked; SetUp must have supplied the callback, because
        /// Inform invokes it without a check.
        /// </summary>
        public override void OnPointerClicked(UnityEngine.EventSystems.PointerEventData eventData) {
            if (picked) return;
            StopAnimation();
            picked = true;
            Inform();
        }

        void Inform() {
            IField field = GetComponent<IField>();
            onClick(field.FactionMember.Faction, field);
        }

        public void CleanStateAndDestroy() {
            onClick = null;
            StopAnimation();
            RemoveClickListner();
            RXService.TimerFrame(1).Subscribe(DestroyAnimator);
            UnityEngine.Object.Destroy(this);
        }

        void DestroyAnimator(long delta) {
            UnityEngine.Object.Destroy(animator);
        }

        void RemoveClickListner() {
            InputDistributor collider = this.GetComponentInChild<InputDistributor>("Collider");
            collider.pointerClick.Remove(this);
        }

        /// <summary>
        /// Guards against calls made before Start has created the Animator.
        /// </summary>
        void StopAnimation() {
            if (animator == null) return;
            animator.SetTrigger("Idle");
        }
    }

}
