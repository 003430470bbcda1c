// Stand-in for the Unity engine's player loop: not Unity. The host (or a test) plays the engine's
// part with Load, Frame and Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Stopwatch clock = Stopwatch.StartNew ();
		static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour> ();
		static readonly List<Routine> routines = new List<Routine> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public Func<bool> ready;
		}

		/// <summary>Runs every [RuntimeInitializeOnLoadMethod], as Unity does after the first scene loads.</summary>
		public static void Load ()
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies ())
				if (assembly.GetReferencedAssemblies ().Any (a => a.Name == "UnityEngine"))
					foreach (Type type in assembly.GetTypes ())
						foreach (MethodInfo method in type.GetMethods (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
							if (method.IsDefined (typeof(RuntimeInitializeOnLoadMethodAttribute)))
								Run (() => method.Invoke (null, null));
		}

		/// <summary>One frame: Start for each new component, then each coroutine's next step.
		/// Returns whether coroutines are still running.</summary>
		public static bool Frame ()
		{
			foreach (MonoBehaviour behaviour in toStart.ToArray ()) {
				if (behaviour && !behaviour.gameObject.activeInHierarchy)
					continue;
				toStart.Remove (behaviour);
				if (behaviour)
					Call (behaviour, "Start");
			}
			foreach (Routine routine in routines.ToArray ()) {
				if (!routine.owner)
					routines.Remove (routine);
				else if (routine.ready ())
					Step (routine);
			}
			return routines.Count > 0;
		}

		/// <summary>Ends the run: every object is destroyed and every coroutine dropped.</summary>
		public static void Quit ()
		{
			foreach (GameObject go in GameObject.scene.ToArray ())
				Object.Destroy (go);
			toStart.Clear ();
			routines.Clear ();
		}

		internal static void Added (MonoBehaviour behaviour)
		{
			toStart.Add (behaviour);
			Call (behaviour, "Awake");
		}

		/// <summary>Runs to the first yield at once.</summary>
		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator steps)
		{
			Step (new Routine { owner = owner, steps = steps });
		}

		static void Step (Routine routine)
		{
			routines.Remove (routine);
			bool more = false;
			Run (() => more = routine.steps.MoveNext ());
			if (!more)
				return;
			object wait = routine.steps.Current;
			if (wait is WWW www) {
				routine.ready = () => www.isDone;
			} else if (wait is WaitForSeconds delay) {
				long until = clock.ElapsedMilliseconds + (long)(delay.seconds * 1000);
				routine.ready = () => clock.ElapsedMilliseconds >= until;
			} else {
				routine.ready = () => true;
			}
			routines.Add (routine);
		}

		static void Call (MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType ().GetMethod (message, Methods, null, Type.EmptyTypes, null);
			if (method != null)
				Run (() => method.Invoke (behaviour, null));
		}

		/// <summary>An exception is logged and ends only the piece that threw it.</summary>
		static void Run (Action piece)
		{
			try {
				piece ();
			} catch (Exception e) {
				Debug.LogException (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
