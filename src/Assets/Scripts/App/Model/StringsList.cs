/*
 * Wraps a list of strings in a serializable class; the list starts empty.
 */
using System;
using System.Collections.Generic;

namespace Rendania.Model {
  [Serializable]
  public class StringsList {
    public List<string> list = new List<string>();
  }
}
