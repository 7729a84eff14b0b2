/*
 * A clickable whose listeners take an IField, added and removed one by one.
 */
using System;

public interface IClickableField : IClickable {
    void AddListner(Action<IField> onClick);
    void RemoveListner(Action<IField> toRemove);
}
