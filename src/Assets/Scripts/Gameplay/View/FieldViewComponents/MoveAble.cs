/*
 * Keeps a view object on a field's position. It moves to another field only when both coordinate
 * differences are within reach, which defaults to 1.
 */
using System;
using UnityEngine;

public class MoveAble : HexMB
{
    IField field;
    int reach;

    public void Setup(IField field)
    {
        Setup(field, 1);
    }

    public void Setup(IField field, int reach)
    { 
        this.field = field;
        this.reach = reach;
        SetupPosition();
    }

    private void SetupPosition()
    {
        transform.position = field.Transform.position;
    }

    public bool Move(IField targetField)
    {
        if (!CanMoveTo(targetField))
        {
            return false;
        }

        field = targetField;
        SetupPosition();

        return true;
    }

    private bool CanMoveTo(IField targetField)
    {
        // Square neighbourhood test. With reach 1, a move from (2,3) to (3,4) passes and a move to
        // (4,3) fails.
        return Mathf.Abs(targetField.X - field.X) <= reach && Math.Abs(targetField.Y - field.Y) <= reach;
    }
}
