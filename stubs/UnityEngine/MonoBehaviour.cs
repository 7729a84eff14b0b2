// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions (run by Engine's frame loop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal bool awoken, enabledCalled, started;

		public Coroutine StartCoroutine(IEnumerator routine) {
			if (routine == null) throw new ArgumentNullException(nameof(routine));
			if (destroyed || owner == null || !owner.live || !owner.activeInHierarchy) {
				Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
				return null;
			}
			var c = new Coroutine(this, routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine) => routine?.Stop();
		public void StopCoroutine(IEnumerator routine) {
			foreach (var c in Engine.coroutines.ToArray()) if (c.owner == this && c.root == routine) c.Stop();
		}
		public void StopAllCoroutines() {
			foreach (var c in Engine.coroutines.ToArray()) if (ReferenceEquals(c.owner, this)) c.Stop();
		}

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator {
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction {
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting => Time.realtimeSinceStartup < until;
	}

	/// <summary>
	/// Unlike Unity's AsyncOperation, this one has no progress value or completed event; isDone
	/// turns true once the queued work has run, even if that work threw.
	/// </summary>
	public class AsyncOperation : YieldInstruction {
		internal Action work;
		public bool isDone { get; internal set; }
		/// <summary>Queues the work for the next frame; the operation is done once it ran.</summary>
		internal AsyncOperation Queue(Action work) {
			this.work = work;
			Engine.operations.Add(this);
			return this;
		}
		internal void Run() {
			try { work?.Invoke(); } finally { isDone = true; }
		}
	}

	/// <summary>A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object waitFor;
		double resumeAt;
		int steppedFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		internal void Stop() {
			done = true;
			Engine.coroutines.Remove(this);
		}

		internal bool Ready => steppedFrame < Time.frameCount && waitFor switch {
			WaitForSeconds _ => Time.timeD >= resumeAt,
			Coroutine c => c.done,
			AsyncOperation op => op.isDone,
			_ => true,
		};

		internal void Step() {
			steppedFrame = Time.frameCount;
			while (!done) {
				var top = stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); } catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (!moved) {
					stack.Pop();
					if (stack.Count == 0) Stop();
					continue;
				}
				waitFor = top.Current;
				if (waitFor is IEnumerator nested) { stack.Push(nested); continue; }
				if (waitFor is WaitForSeconds w) resumeAt = Time.timeD + w.seconds;
				return;
			}
		}
	}
}
