// Stand-in for the Unity engine (UnityEngine): plain runtime so the game's scripts run without Unity.
// This file: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	/// <summary>Base of everything the engine owns. A destroyed object compares equal to null.</summary>
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string objName = "";

		public virtual string name { get => objName; set => objName = value ?? ""; }
		internal Object ShallowCopy() { var o = (Object)MemberwiseClone(); o.id = ++nextId; o.destroyed = false; return o; }
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override int GetHashCode() => id;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, false, null, null);
		public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent, false, null, null);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Clone(original, parent, instantiateInWorldSpace, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, null, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Cloner.Clone(original, parent, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			foreach (GameObject go in Engine.LiveObjects())
			{
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) list.Add(c);
			}
			return list.ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	/// <summary>An object in a scene (or inside a prefab): a transform, components, children.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, active = true;
		Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			Attach(tr);
			Engine.objects.Add(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when the tag is not defined in
		/// the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any integer is stored as the layer here; Unity accepts only layers 0 to 31 and reports
		/// an error for other values.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (tr.parent is null || tr.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// A tag that is not defined simply compares unequal in this stub, unlike Unity, which
		/// reports an error for an undefined tag.
		/// </summary>
		public bool CompareTag(string t) => tag == t;

		/// <summary>In the running scene and active: gets messages, physics and is found by searches.</summary>
		internal bool Live => !destroyed && !prefab && activeInHierarchy;

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Engine.Touch(this);
		}

		void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.Register(c);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (need != null && !need.IsAbstract && GetComponent(need) == null) AddComponent(need);
			Component c = AddComponentSilently(type);
			Engine.Touch(this);
			return c;
		}
		internal Component AddComponentSilently(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in components) if (!c.destroyed && c is T t) return t;
			return default;
		}
		public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
		public Component[] GetComponents(Type type) => components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray();

		/// <summary>This object (always, as Unity documents) and its descendants depth first; switched-off children
		/// and what lies under them only when includeInactive.</summary>
		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			yield return this;
			foreach (Transform child in tr.children.ToArray())
				if (includeInactive || child.gameObject.active)
					foreach (GameObject g in child.gameObject.Tree(includeInactive)) yield return g;
		}
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) =>
			Tree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (GameObject g in Tree(includeInactive)) { T c = g.GetComponent<T>(); if (c != null) return c; }
			return default;
		}
		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			foreach (GameObject g in Tree(includeInactive)) { Component c = g.GetComponent(type); if (c != null) return c; }
			return null;
		}
		/// <summary>
		/// includeInactive is ignored: the walk up the parents checks every ancestor whether it is
		/// active or not, while Unity by default skips components on inactive GameObjects.
		/// </summary>
		public T GetComponentInParent<T>(bool includeInactive = false)
		{
			for (Transform t = tr; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default;
		}
		/// <summary>
		/// As in the generic overload, includeInactive has no effect here and inactive ancestors
		/// are searched too.
		/// </summary>
		public Component GetComponentInParent(Type type, bool includeInactive = false)
		{
			for (Transform t = tr; t != null; t = t.parent) { Component c = t.gameObject.GetComponent(type); if (c != null) return c; }
			return null;
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.TrimStart('/').Split('/', 2);
				foreach (GameObject go in Engine.LiveObjects())
					if (go.tr.parent == null && go.name == parts[0])
					{
						Transform t = go.tr.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return Engine.LiveObjects().FirstOrDefault(g => g.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag) => Engine.LiveObjects().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.LiveObjects().Where(g => g.tag == tag).ToArray();
	}

	/// <summary>Anything attached to a GameObject.</summary>
	public class Component : Object
	{
		internal bool awoken, enableSent, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string t) => gameObject.tag == t;

		/// <summary>Whether the component itself is switched on (Behaviour, Collider, Renderer).</summary>
		internal virtual bool IsOn => true;
		/// <summary>Not destroyed, switched on and on a live object.</summary>
		internal bool Running => !destroyed && IsOn && gameObject.Live;
		/// <summary>Hooks for built-in components when they start or stop running.</summary>
		internal virtual void OnRunStart() { }
		internal virtual void OnRunStop() { }
		/// <summary>Called on a copy made by Instantiate once its fields are copied.</summary>
		internal virtual void OnCloned() { }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => gameObject.GetComponentsInChildren(type, includeInactive);
		public T GetComponentInParent<T>(bool includeInactive = false) => gameObject.GetComponentInParent<T>(includeInactive);
		public Component GetComponentInParent(Type type, bool includeInactive = false) => gameObject.GetComponentInParent(type, includeInactive);
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled { get => on; set { if (on == value) return; on = value; Engine.Touch(gameObject); } }
		internal override bool IsOn => on;
	}

	/// <summary>Base of the game's scripts: messages by name, coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = value == null ? Messages.Find(GetType(), methodName, 0) : null;
			bool withArg = m == null;
			if (withArg) m = Messages.Find(GetType(), methodName, 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
			object[] args = withArg ? new[] { value } : null;
			return Coroutines.Start(this, m.Invoke(this, args) as IEnumerator, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in routines.ToArray()) if (c.root == routine) c.Stop(); }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
		public void StopCoroutine(string methodName) { foreach (Coroutine c in routines.ToArray()) if (c.method == methodName) c.Stop(); }
		public void StopAllCoroutines() { foreach (Coroutine c in routines.ToArray()) c.Stop(); }

	}

	/// <summary>Position, rotation and scale in a parent/child hierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTr;
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get => parentTr; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.parentTr != null) t = t.parentTr; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public Vector3 position
		{
			get => parentTr == null ? localPosition : parentTr.TransformPoint(localPosition);
			set => localPosition = parentTr == null ? value : parentTr.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentTr == null ? localRotation : parentTr.rotation * localRotation;
			set => localRotation = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentTr == null ? localScale : Vector3.Scale(parentTr.lossyScale, localScale);
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this || (p != null && p.IsChildOf(this))) return;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			parentTr?.children.Remove(this);
			parentTr = p;
			if (p != null)
			{
				p.children.Add(this);
				if (gameObject.prefab != p.gameObject.prefab) foreach (GameObject g in gameObject.Tree(true)) g.prefab = p.gameObject.prefab;
			}
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			Engine.Touch(gameObject);
		}
		internal void DetachSilently() { parentTr?.children.Remove(this); parentTr = null; }
		static float Div(float a, float b) => b == 0 ? a : a / b;

		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentTr) if (t == p) return true; return false; }

		/// <summary>A direct child by name, or a path of names separated by '/'.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTr == null ? q : parentTr.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentTr == null ? p : parentTr.InverseTransformPoint(p);
			q = Quaternion.Inverse(localRotation) * (q - localPosition);
			return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);

		public void Translate(Vector3 t) => Translate(t, Space.Self);
		public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.Self ? TransformDirection(t) : t;
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);
		public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
		public void Translate(Vector3 t, Transform relativeTo) => position += relativeTo != null ? relativeTo.TransformDirection(t) : t;

		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo) => Turn(Quaternion.Euler(eulers), relativeTo);
		public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z), Space.Self);
		public void Rotate(float x, float y, float z, Space relativeTo) => Rotate(new Vector3(x, y, z), relativeTo);
		public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
		public void Rotate(Vector3 axis, float angle, Space relativeTo) => Turn(Quaternion.AngleAxis(angle, axis), relativeTo);
		void Turn(Quaternion q, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	/// <summary>Finds and calls message methods by name on a component's class and its bases.</summary>
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static MethodInfo Find(Type type, string name, int argc)
		{
			if (cache.TryGetValue((type, name, argc), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc && !x.ContainsGenericParameters);
			return cache[(type, name, argc)] = m;
		}

		/// <summary>Calls the method (with the argument when it takes one); an IEnumerator result runs as a coroutine.</summary>
		public static bool Send(Component c, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = withArg ? Find(c.GetType(), name, 1) : null;
			bool takesArg = m != null;
			m ??= Find(c.GetType(), name, 0);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(c, takesArg ? new[] { arg } : null);
				if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
			catch (ArgumentException ex) { Debug.LogException(ex); }
			return true;
		}
	}

	public class YieldInstruction { }

	/// <summary>A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal double waitUntil = double.MinValue;
		internal Coroutine waitFor;
		internal AsyncOperation waitOp;
		internal long lastStep = -1;

		internal void Stop() { done = true; owner?.routines.Remove(this); }

		/// <summary>Runs until the next yield that must wait; returns at once when still waiting.</summary>
		internal void Advance()
		{
			lastStep = Engine.stepCount;
			while (!done)
			{
				if (Engine.gameTime < waitUntil - 1e-6) return;
				if (waitFor != null && !waitFor.done) return;
				if (waitOp != null && !waitOp.isDone) return;
				waitUntil = double.MinValue; waitFor = null; waitOp = null;
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Stop(); return; }
				if (done) return;
				if (!more) { stack.Pop(); if (stack.Count == 0) { Stop(); return; } continue; }
				switch (top.Current)
				{
					case WaitForSeconds w: waitUntil = Engine.gameTime + w.seconds; return;
					case Coroutine c: waitFor = c; if (c.done) continue; return;
					case AsyncOperation op: waitOp = op; return;
					case IEnumerator e: stack.Push(e); continue;
					// Any other yielded value, null included, just waits one step and resumes at
					// the next coroutine pass after Update. Unity resumes a WaitForEndOfFrame at
					// the end of the same frame and a WaitForFixedUpdate after the physics step,
					// so those kinds are not told apart here unless they derive from one of the
					// cases above.
					default: return;
				}
			}
		}
	}

	internal static class Coroutines
	{
		public static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var co = new Coroutine { owner = owner, root = routine, method = method };
			if (routine == null) { co.done = true; return co; }
			if (!owner.gameObject.Live)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true; return co;
			}
			co.stack.Push(routine);
			owner.routines.Add(co);
			Engine.routines.Add(co);
			co.Advance();
			return co;
		}
	}
}
