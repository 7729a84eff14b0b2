/*
 * Shows a text banner through animator triggers and can hide it on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class InfoBanner : HexMB
{
    public Animator animator;

    public TextMeshProUGUI info;

    public void Show(string text, float hideAfter = -1)
    {
        info.text = text;

        animator.SetTrigger("Show");

        // Cancels a hide timer left from an earlier call so it cannot close the new message. A
        // hideAfter of zero or less keeps the banner up until Hide is called.
        StopAllCoroutines();
        if (hideAfter > 0)
            StartCoroutine(HideAfter(hideAfter));
    }

    IEnumerator HideAfter(float time)
    {
        yield return new WaitForSeconds(time);
        Hide();
    }

    public void Hide()
    {
        animator.SetTrigger("Hide");
    }
}
