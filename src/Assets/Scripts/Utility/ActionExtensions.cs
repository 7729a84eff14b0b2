/*
 * Invokes delegates that may be null, skipping a null one. Call is an extension on Action with
 * zero, one or three arguments and lets any exception reach the caller, unlike CallAndCatch.
 */
using System;

public static class ActionExtensions {
	public static void Call(this Action action) {
		action?.Invoke();
	}

	public static void Call<T>(this Action<T> action, T arg) {
		action?.Invoke(arg);
	}

	public static void Call<T1, T2, T3>(this Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3) {
		action?.Invoke(arg1, arg2, arg3);
	}

	// Calls the action; an exception it throws is logged, not passed on.
	public static void CallAndCatch(Action action) {
		try {
			action?.Invoke();
		} catch (Exception e) {
			Log.Exception(e);
		}
	}

	public static void CallAndCatch<T>(Action<T> action, T arg) {
		try {
			action?.Invoke(arg);
		} catch (Exception e) {
			Log.Exception(e);
		}
	}
}
