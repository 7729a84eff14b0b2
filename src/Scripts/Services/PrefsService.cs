/*
 * Thin wrapper over Unity PlayerPrefs; booleans are stored as the ints 1 and 0 because PlayerPrefs
 * has no bool type.
 */
using UnityEngine;

namespace Rendania.Services {
  public class PrefsService : Service, IPrefsService {

    public void SetInt(string key, int value) {
      PlayerPrefs.SetInt(key, value);
    }

    public void SetBool(string key, bool value) {
      PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public void SetFloat(string key, float value) {
      PlayerPrefs.SetFloat(key, value);
    }

    public void SetString(string key, string value) {
      PlayerPrefs.SetString(key, value);
    }

    public int GetInt(string key, int def = 0) {
      return PlayerPrefs.GetInt(key, def);
    }

    public bool GetBool(string key, bool def = false) {
      // Any nonzero stored value reads as true; a missing key yields the default, converted
      // through the same 1 or 0.
      return PlayerPrefs.GetInt(key, def ? 1 : 0) == 0 ? false : true;
    }

    public float GetFloat(string key, float def = 0) {
      return PlayerPrefs.GetFloat(key, def);
    }

    public string GetString(string key, string def = "") {
      return PlayerPrefs.GetString(key, def);
    }



  }
}
