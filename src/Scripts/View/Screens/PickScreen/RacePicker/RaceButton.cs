/*
 * A race option in the pick screen's race list, showing picked, unpicked or locked states through
 * two animators and an Owned flag. SetUp resets it to unpicked, wires the click callback and locks
 * it when the current map restricts players to another race. Every frame it shifts itself
 * horizontally by its distance from an anchor, which bends the scrolling list into an arch.
 */
using Rendania.Model;
using Rendania.Services;
using Rendania.View;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RaceButton : HexMB
{
    public Race race;
    public Button button;
    public Animator animator;
    public Animator backgroundAnimator;
    public TextMeshProUGUI lockedText;
    public Transform anchor;
    public float archFactor = 2f;

    public void SetUp(System.Action<RaceButton> onClick)
    {
        UnPick();
        SetOnClick(onClick);
        // Owned only changes an animator flag. Unowned races stay pickable, and the play button
        // handles their lock.
        SetOwnedLayer(PlayerStateService.RaceOwned(race));

        if (RaceAvaiableOnMap(race) == false)
            Lock();
    }

    bool RaceAvaiableOnMap(Race race)
    {
        // Unrestricted maps allow every race, and restricted maps allow only the map's player
        // race.
        if (MapModelService.RacesRestricted == false)
            return true;

        return MapModelService.PlayersRace == race;
    }

    public void SetOnClick(System.Action<RaceButton> onClick)
    {
        // The listener passes this button to the callback, so one RacePicker handler serves every
        // button.
        RefreshButtonListner(button, () => onClick(this));
    }

    public void Pick() => SetAnimator(State.Picked);

    public void UnPick() => SetAnimator(State.Unpicked);

    /// <summary>
    /// Lock also clears Owned, so a race barred by the map looks the same whether it is owned or
    /// not. It changes only visuals and leaves the click listener attached.
    /// </summary>
    public void Lock()
    {
        SetAnimator(State.Locked);
        SetOwnedLayer(false);
    }

    void SetAnimator(State state)
    {
        switch (state)
        {
            // Each state sets its own trigger and resets the other two, so a trigger queued
            // earlier cannot fire after the new one.
            case State.Picked:
                animator.SetTrigger("Picked");
                animator.ResetTrigger("Unpicked");
                animator.ResetTrigger("Locked");
                backgroundAnimator.SetBool("Show", true);
                break;
            case State.Unpicked:
                animator.ResetTrigger("Picked");
                animator.SetTrigger("Unpicked");
                animator.ResetTrigger("Locked");
                backgroundAnimator.SetBool("Show", false);
                break;
            case State.Locked:
                animator.ResetTrigger("Picked");
                animator.ResetTrigger("Unpicked");
                animator.SetTrigger("Locked");
                backgroundAnimator.SetBool("Show", false);
                break;
            default: throw new System.NotImplementedException(state.ToString());
        }
    }

    public void SetOwnedLayer(bool owned)
    {
        animator.SetBool("Owned", owned);
    }

    void Update()
    {
        // Example: 50 units from the anchor with archFactor 2 gives a local x of 100. The distance
        // is measured in world space, written as local x, and the local y is kept.
        var distance = Vector2.Distance(anchor.position, transform.position) * archFactor;
        transform.localPosition = new Vector2(distance, transform.localPosition.y);
    }

    enum State
    {
        Picked,
        Unpicked,
        Locked
    }
}
