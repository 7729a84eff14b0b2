/*
 * Field clickable that reports picks to the selector service and also notifies listeners added
 * through AddListner.
 */
using UnityEngine;
using Controller;
using System;

public class ClickableField : Clickable, IClickableField {
    Action<IField> onClick;

    public override void Pick() {
        Services.SelectorService.FieldClicked(GetComponent<IField>());
    }

    /// <summary>
    /// Listeners run on every click that passes the cooldown, even when the collider is disabled
    /// and Pick is skipped.
    /// </summary>
    public override void Click() {
        base.Click();
        onClick?.Invoke(GetComponent<IField>());
    }

    public void AddListner(Action<IField> onClick) {
        this.onClick += onClick;
    }

    public void RemoveListner(Action<IField> toRemove) {
        onClick -= toRemove;
    }
}
