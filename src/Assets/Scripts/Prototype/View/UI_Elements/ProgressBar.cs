using System.Collections;
using UnityEngine;

namespace Rendania.View {
    // A bar filled from 0 to 1 by scaling its fill along x; AnimateTo fills it over animationTime
    // (a lower value fills it up first and starts again from empty, as a charge that came round).
    public class ProgressBar : HexMB {
        public Transform fill;
        public float animationTime = 0.5f;

        Coroutine animation;

        float Value => fill.localScale.x;

        public void JumpTo(float value) {
            StopAnimation();
            SetValue(value);
        }

        public void AnimateTo(float value) {
            StopAnimation();
            if (!gameObject.activeInHierarchy) {
                SetValue(value);
                return;
            }
            animation = StartCoroutine(Animate(value));
        }

        IEnumerator Animate(float value) {
            if (value < Value) {
                yield return Fill(Value, 1f);
                SetValue(0f);
            }
            yield return Fill(Value, value);
            animation = null;
        }

        IEnumerator Fill(float from, float to) {
            for (var time = 0f; time < animationTime; time += Time.deltaTime) {
                SetValue(Mathf.Lerp(from, to, time / animationTime));
                yield return null;
            }
            SetValue(to);
        }

        void StopAnimation() {
            if (animation != null) StopCoroutine(animation);
            animation = null;
        }

        void SetValue(float value) {
            var scale = fill.localScale;
            fill.localScale = new Vector3(Mathf.Clamp01(value), scale.y, scale.z);
        }
    }
}
