/*
 * Serializable field data for maps. FieldModel assets carry a field's coordinates, faction and
 * appearance, and FieldModelChange holds the same appearance settings without coordinates or
 * faction. ModelFieldsMap keeps fields in one flat list, so Sort must run before GetField can find
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rendania.Model {
  [Serializable]
  public class FieldModel : SO {
    public FieldType type;
    public Faction faction;
    public Sprite sprite;
    public bool staticSprite;
    public int x;
    public int y;
    public float rotation;
    public string fieldName;
    public bool translateName;
    public bool enlargeName;
  }

  [Serializable]
  public class FieldModelChange {
    public FieldType type;
    public Sprite sprite;
    public bool staticSprite;
    public float rotation;
    public string fieldName;
    public bool translateName;
    public bool enlargeName;
  }

  [Serializable]
  public class ModelFieldsMap {
    public int height;
    public int width;
    public List<FieldModel> fields = new List<FieldModel>();

    public FieldModel GetField(int x, int y) {
      if (x >= this.width || y >= this.height)
        throw new ArgumentOutOfRangeException(" X: " + x + " Y: " + y);

      // Column-major lookup: (x, y) sits at height*x + y, so with height 5, (2, 3) is index 13.
      // The list must hold width*height entries in Sort order.
      return this.fields[this.height * x + y];
    }

    /// <summary> in order to fill FieldsMap propely fields should be ordered by x and then y coordinates </summary>
    public void Sort() {
      this.fields = this.fields.OrderBy(f => f.x).ThenBy(f => f.y).ToList();
    }
  }
}
