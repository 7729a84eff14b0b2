/*
 * Declares frame delta, current time, and conversion between DateTime and millisecond longs.
 */
using System;

namespace Rendania.Services {
  public interface ITimeService : IService {
    float DeltaTime { get; }

    DateTime DateTime { get; }

    long Time { get; }

    long DateTimeToMs(DateTime d);
    DateTime MsToDateTime(long ms);
  }
}
