/*
 * Sets parameters on the unit's Animator and plays pooled effects; attacks also play a won or lost
 * sound, with the effect placed on the target rather than on this unit.
 */
using UnityEngine;

// What a unit shows: its animator's states and the effects played on it or where it strikes.
public class UnitAnimator : HexMB
{
    public Animator animator;

    public void ShowMoving(bool moving)
    {
        // Moving is a bool, so the state lasts until this is called with false; the other calls
        // fire one-shot triggers.
        animator.SetBool("Moving", moving);
    }

    public void ShowAttack(Transform target, bool won)
    {
        animator.SetTrigger("Attack");
        EffectsPoolService.ShowEffect(won ? EffectType.UnitAttackWon : EffectType.UnitAttackLost, target);
        SoundsManager.PlaySoundEffect(won ? SoundReferences.UnitAttackWon : SoundReferences.UnitAttackLost);
    }

    public void ShowDefence()
    {
        animator.SetTrigger("Defend");
        EffectsPoolService.ShowEffect(EffectType.UnitDefence, transform);
    }

    public void ShowSvarogPower()
    {
        animator.SetTrigger("Power");
        EffectsPoolService.ShowEffect(EffectType.SvarogPower, transform);
    }

    public void ShowNyjaPower()
    {
        animator.SetTrigger("Hit");
        EffectsPoolService.ShowEffect(EffectType.NyjaPower, transform);
    }
}
