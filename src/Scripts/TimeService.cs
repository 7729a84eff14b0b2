/*
 * Gives the current UTC time, the Unity frame delta, and conversions between DateTime and
 * milliseconds since the Unix epoch in UTC.
 */
using System;
using UnityEngine;

namespace Rendania.Services {
  public class TimeService : Service, ITimeService {

    private readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public DateTime DateTime {
      get { return DateTime.UtcNow; }
    }

    public long Time {
      // Convert.ToInt64 rounds the fractional milliseconds to the nearest whole number.
      get { return Convert.ToInt64((DateTime.UtcNow - epoch).TotalMilliseconds); }
    }

    public float DeltaTime {
      get {
        return UnityEngine.Time.deltaTime;
      }
    }

    public long DateTimeToMs(DateTime d) {
      return Convert.ToInt64((d - epoch).TotalMilliseconds);
    }

    public DateTime MsToDateTime(long ms) {
      return epoch.AddMilliseconds(ms);
    }



  }
}
