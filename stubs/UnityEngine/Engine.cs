// Stand-in for the Unity engine: the frame loop, coroutines and the destroy queue.
// Engine.Step() is the one frame method that the host example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static List<Coroutine> coroutines = new List<Coroutine>();
		private static List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// One frame: Start, Update, coroutines, LateUpdate, then the objects destroyed in it.
		public static void Step(float deltaTime = 0.02f)
		{
			// The clock moves only by the deltaTime passed in here, not by measured frame time as
			// in Unity, so Time.time and every WaitForSeconds follow the steps the caller runs.
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour mb in Running())
				if (!mb.started) { mb.started = true; Call(mb, "Start"); }
			foreach (MonoBehaviour mb in Running())
				if (mb.started) Call(mb, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready()) Advance(c);
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour mb in Running())
				if (mb.started) Call(mb, "LateUpdate");
			DestroyDue();
		}

		// Empties the scene, for a new run.
		public static void Reset()
		{
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			Time.time = 0;
			Application.loadedLevelName = null;
			Application.isQuit = false;
			Input.mouseButtons.Clear();
			Input.mouseDown.Clear();
			Input.mouseUp.Clear();
			Input.keysDown.Clear();
		}

		private static List<MonoBehaviour> Running()
		{
			behaviours.RemoveAll(mb => mb.destroyed);
			return behaviours.FindAll(mb => mb.enabled && mb.owner.activeInHierarchy);
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb.enabled && mb.owner.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + "." + name;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		// Calls a script's method by name, as Unity calls its messages. An IEnumerator Start is a coroutine.
		internal static object Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return null;
			object result = Invoke(mb, m, null);
			if (name == "Start" && result is IEnumerator routine) mb.StartCoroutine(routine);
			return result;
		}

		internal static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
		{
			try
			{
				return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner) c.done = true;
		}

		// Runs a coroutine to its next yield. One that throws is logged and ended, as Unity does.
		private static void Advance(Coroutine c)
		{
			try
			{
				if (!c.routine.MoveNext()) { c.done = true; return; }
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				c.done = true;
				return;
			}
			object y = c.routine.Current;
			c.waitUntil = y is WaitForSeconds w ? Time.time + w.seconds : 0;
			c.waitFor = y is IEnumerator nested ? StartCoroutine(c.owner, nested) : y;
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		private static void DestroyDue()
		{
			List<KeyValuePair<Object, float>> due = toDestroy.FindAll(d => d.Value <= Time.time);
			toDestroy.RemoveAll(d => d.Value <= Time.time);
			foreach (KeyValuePair<Object, float> d in due) DestroyNow(d.Key);
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.owner);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.awoken && mb.enabled && mb.owner.activeInHierarchy) Call(mb, "OnDisable");
					StopCoroutines(mb);
					if (mb.awoken) Call(mb, "OnDestroy");
				}
				c.destroyed = true;
				c.owner.components.Remove(c);
			}
			else obj.destroyed = true;
		}
	}

	public class YieldInstruction { }

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		internal object waitFor;
		internal float waitUntil;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready()
		{
			if (owner.destroyed || !owner.owner.activeInHierarchy) { done = true; return false; }
			if (waitFor is Coroutine c) return c.done;
			if (waitFor is WWW www) return www.isDone;
			if (waitFor is AsyncOperation op) return op.isDone;
			return Time.time >= waitUntil;
		}
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Always true in this stub, so a coroutine that yields an AsyncOperation resumes at the
		/// next Step; in Unity isDone turns true only once the operation has finished.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	public static class Time
	{
		public static float deltaTime = 0.02f;
		public static float time;
	}
}
