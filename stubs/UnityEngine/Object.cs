// Stand-in for the Unity engine (UnityEngine): a plain replacement written from the scripts' calls.
// Objects live in memory only; nothing is drawn. Engine.Step runs one frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Gives the bare name, unlike Unity, whose ToString adds the type name in parentheses
		/// after it.
		/// </summary>
		public override string ToString() { return name; }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return go.Clone();
			if (original is Component c) return c.gameObject.Clone().GetComponent(c.GetType());
			return original.ShallowCopy();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject g ? g.transform : (copy as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			Engine.ScheduleDestroy(obj, t);
		}

	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (owner != null && owner.activeInHierarchy && this is MonoBehaviour mb && mb.awoken)
					Engine.Call(mb, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName));
		}

		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform == value) return;
				bool wasActive = owner.activeInHierarchy;
				if (parentTransform != null) parentTransform.children.Remove(this);
				// Only the parent link changes and localPosition is kept, so the world position
				// shifts with the new parent; assigning parent in Unity keeps the world position
				// and recomputes the local one.
				parentTransform = value;
				if (value != null) value.children.Add(this);
				owner.ActiveChanged(wasActive);
			}
		}

		public Vector3 position
		{
			// The world position is localPosition plus the parents' positions, ignoring their
			// rotation and scale; Unity applies each parent's rotation and scale as well.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		/// <summary>
		/// The world rotation here is just the local one; Unity composes in the rotations of all
		/// parents.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 eulerAngles { get { return localEulerAngles; } set { localEulerAngles = value; } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.owner.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(Vector3 eulers) { localEulerAngles = localEulerAngles + eulers; }

		/// <summary>
		/// Only the offset by position is removed, and TransformPoint below only adds it; Unity's
		/// versions also undo or apply rotation and scale.
		/// </summary>
		public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }

		public Vector3 TransformPoint(Vector3 point) { return point + position; }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		private bool isActive = true;
		private Transform ownTransform;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return ownTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return isActive; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public bool activeInHierarchy
		{
			get { return isActive && !destroyed && (ownTransform.parent == null || ownTransform.parent.owner.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (isActive == value) return;
			bool wasActive = activeInHierarchy;
			isActive = value;
			ActiveChanged(wasActive);
		}

		// Calls Awake/OnEnable or OnDisable down the hierarchy when activeInHierarchy changed.
		internal void ActiveChanged(bool wasActive)
		{
			bool now = activeInHierarchy;
			if (now == wasActive) return;
			foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (mb.owner.activeInHierarchy != now) continue;
				if (now) Engine.Wake(mb);
				else
				{
					if (mb.enabled && mb.awoken) Engine.Call(mb, "OnDisable");
					Engine.StopCoroutines(mb);
				}
			}
		}

		public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Engine.behaviours.Add(mb);
				if (activeInHierarchy) Engine.Wake(mb);
			}
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T t) found.Add(t);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		private void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in ownTransform.children) child.owner.Collect(found, includeInactive);
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != parts[0]) continue;
				if (parts.Length == 1) return go;
				Transform t = go.transform.Find(parts[1]);
				if (t != null && t.owner.activeInHierarchy) return t.owner;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		// Calls every method of that name on this object's scripts; one that returns IEnumerator
		// is started as a coroutine.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				object result = Engine.Invoke(mb, m, value);
				if (result is IEnumerator routine) mb.StartCoroutine(routine);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Instantiate: copies the hierarchy; references inside it point at the copies.
		internal GameObject Clone()
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(map, null);
			foreach (Object o in map.Values)
			{
				if (!(o is Component c) || c is Transform) continue;
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(c) is Object v && map.TryGetValue(v, out Object mapped)) f.SetValue(c, mapped);
			}
			copy.name = name + "(Clone)";
			if (copy.activeInHierarchy)
				foreach (MonoBehaviour mb in copy.GetComponentsInChildren<MonoBehaviour>()) Engine.Wake(mb);
			return copy;
		}

		private GameObject CopyTree(Dictionary<Object, Object> map, Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.isActive = isActive;
			copy.layer = layer;
			copy.tag = tag;
			map[this] = copy;
			map[ownTransform] = copy.ownTransform;
			copy.ownTransform.localPosition = ownTransform.localPosition;
			copy.ownTransform.localScale = ownTransform.localScale;
			copy.ownTransform.localRotation = ownTransform.localRotation;
			if (parent != null) { copy.ownTransform.parent = parent; }
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				// A memberwise copy, so the copy shares lists, arrays and other reference fields
				// with the original and keeps private field values; Unity's Instantiate copies
				// through serialization, giving serialized collections their own copies.
				Component cc = (Component)c.ShallowCopy();
				cc.owner = copy;
				if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; Engine.behaviours.Add(mb); }
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in ownTransform.children) child.owner.CopyTree(map, copy.ownTransform);
			return copy;
		}
	}
}
