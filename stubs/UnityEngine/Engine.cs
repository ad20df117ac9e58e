// Stand-in for the Unity engine (UnityEngine): plain runtime so the game's scripts run without Unity.
// This file: the engine driver (scenes, the step loop, lifecycle messages, destroys) and Instantiate's copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>Drives the stand-in engine: the start and the tests register scenes and run steps through it.</summary>
	public static class Engine
	{
		public const float StepSeconds = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> comps = new List<Component>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static readonly List<GameObject> touched = new List<GameObject>();
		static string pendingScene;
		static AsyncOperation pendingOp;
		static int deferDepth;
		static bool dirty;
		internal static double gameTime;
		internal static long stepCount;

		public static bool QuitRequested { get; set; }
		public static string ActiveSceneName { get; private set; }

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void RegisterResource(string path, Object prefab) => resources[path] = prefab;
		internal static bool HasScene(string name) => name != null && scenes.ContainsKey(name);

		/// <summary>A template object outside the scene (for Instantiate, pools, Resources).</summary>
		public static GameObject NewPrefab(string name, Transform parent = null)
		{
			var go = new GameObject(name) { prefab = true };
			if (parent != null) go.transform.SetParent(parent, false);
			return go;
		}

		/// <summary>Every live scene object, active or not, in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects => objects.Where(g => !g.destroyed && !g.prefab).ToArray();
		internal static IEnumerable<GameObject> LiveObjects() => objects.Where(g => g.Live);

		// ---- input driving ----
		public static void HoldKey(KeyCode k) => Input.pending.Add(k);
		public static void SetPointer(float worldX, float worldY) { Input.pointerHeld = true; Input.pointerWorld = new Vector3(worldX, worldY, 0); }
		public static void ReleasePointer() => Input.pointerHeld = false;

		// ---- scenes ----
		public static void LoadScene(string name)
		{
			if (!HasScene(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered."); return; }
			LoadSceneNow(name);
		}
		internal static void RequestScene(string name, AsyncOperation op)
		{
			pendingScene = name;
			pendingOp = op;
		}
		static void LoadSceneNow(string name)
		{
			DestroySceneRoots();
			Cleanup();
			ActiveSceneName = name;
			deferDepth++;
			try { scenes[name](); }
			catch (Exception ex) { Debug.LogException(ex); }
			finally { deferDepth--; }
			touched.Clear();
			Refresh(objects.Where(g => !g.prefab && !g.destroyed).ToList());
		}

		// ---- stepping ----
		public static void Step(int n) { for (int i = 0; i < n; i++) Step(); }
		public static void RunGameSeconds(float s)
		{
			double left = s;
			while (left > 1e-6)
			{
				float scale = Time.timeScale;
				Step();
				left -= scale > 0 ? StepSeconds * scale : StepSeconds;
			}
		}

		public static void Step()
		{
			stepCount++;
			Input.BeginStep();
			float scale = Time.timeScale;
			Time.deltaTime = StepSeconds * scale;
			gameTime += StepSeconds * scale;

			StartPass();
			// FixedUpdate runs exactly once per step, with Time.deltaTime set to the scaled step
			// length, and physics advances by that same amount. Unity instead keeps a fixed
			// timestep and runs FixedUpdate zero or more times per frame as time scale and frame
			// time require. At timeScale 0.5, each step here simulates 0.01 s of physics in a
			// single call.
			if (scale > 0)
			{
				CallAll("FixedUpdate");
				Physics.Simulate(Time.deltaTime);
			}
			StartPass();
			CallAll("Update");
			RunCoroutines();
			CallAll("LateUpdate");
			RunDestroys();
			if (pendingScene != null)
			{
				string name = pendingScene; AsyncOperation op = pendingOp;
				pendingScene = null; pendingOp = null;
				LoadSceneNow(name);
				if (op != null) { op.progress = 1f; op.isDone = true; }
			}
			Input.EndStep();
			if (dirty) Cleanup();
		}

		static void StartPass()
		{
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb.Running)
				{
					mb.started = true;
					Messages.Send(mb, "Start");
				}
		}
		static void CallAll(string message)
		{
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour mb && mb.started && mb.Running) Messages.Send(mb, message);
		}
		static void RunCoroutines()
		{
			foreach (Coroutine co in routines.ToArray())
				if (!co.done && co.lastStep != stepCount) co.Advance();
			routines.RemoveAll(c => c.done);
		}

		// ---- lifecycle ----
		internal static void Register(Component c)
		{
			comps.Add(c);
			if (c is Collider2D || c is Collider || c is Rigidbody || c is Rigidbody2D) Physics.Register(c);
			if (c is Camera cam) Camera.all.Add(cam);
		}

		/// <summary>Something about this object changed (activity, parent, components, enabled): bring its messages up to date.</summary>
		internal static void Touch(GameObject go)
		{
			if (deferDepth > 0) { touched.Add(go); return; }
			Refresh(new List<GameObject> { go });
		}

		/// <summary>Awake for every component newly running, then OnEnable/OnDisable to match each one's state.</summary>
		static void Refresh(List<GameObject> roots)
		{
			var seen = new HashSet<GameObject>();
			var list = new List<Component>();
			foreach (GameObject r in roots)
				foreach (GameObject g in r.Tree(true))
					if (seen.Add(g)) list.AddRange(g.components);
			list.Sort((a, b) => a.id.CompareTo(b.id));
			// Every component in the batch gets Awake, in creation order by id, before any of them
			// gets OnEnable from the Sync pass below. Unity calls each script's OnEnable right
			// after that script's own Awake, before moving on to the next script.
			foreach (Component c in list)
				if (!c.awoken && !c.destroyed && c.gameObject.Live)
				{
					c.awoken = true;
					if (c is MonoBehaviour) Messages.Send(c, "Awake");
				}
			foreach (Component c in list) Sync(c);
		}

		static void Enable(Component c)
		{
			c.enableSent = true;
			c.OnRunStart();
			if (c is MonoBehaviour) Messages.Send(c, "OnEnable");
		}
		static void Disable(Component c)
		{
			c.enableSent = false;
			c.OnRunStop();
			if (c is MonoBehaviour) Messages.Send(c, "OnDisable");
		}

		static void Sync(Component c)
		{
			if (c.destroyed) return;
			bool live = c.gameObject.Live;
			bool want = live && c.awoken && c.IsOn;
			if (want && !c.enableSent) Enable(c);
			else if (!want && c.enableSent) Disable(c);
			if (!live && c is MonoBehaviour mb && mb.routines.Count > 0) mb.StopAllCoroutines();
		}

		// ---- destroying ----
		internal static void QueueDestroy(Object obj, float t) => destroys.Add((obj, gameTime + Math.Max(0f, t)));

		static void RunDestroys()
		{
			for (bool any = true; any;)
			{
				any = false;
				foreach (var d in destroys.ToArray())
					if (d.due <= gameTime + 1e-6)
					{
						destroys.Remove(d);
						DestroyNow(d.obj);
						any = true;
					}
			}
		}

		/// <summary>
		/// A Transform passed here matches none of the branches below and is left alone without any
		/// message; Unity reports an error when asked to destroy a Transform.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.destroyed) return;
			dirty = true;
			if (obj is GameObject go)
			{
				var tree = go.Tree(true).ToList();
				Teardown(tree.SelectMany(g => g.components).ToList());
				foreach (GameObject g in tree) g.destroyed = true;
				go.transform.DetachSilently();
			}
			else if (obj is Component c && !(c is Transform))
			{
				Teardown(new[] { c });
				c.gameObject.components.Remove(c);
			}
			else if (!(obj is Component)) obj.destroyed = true;
		}

		/// <summary>OnDisable to every running one, then OnDestroy to every awoken script, then all are dead.</summary>
		static void Teardown(IList<Component> cs)
		{
			foreach (Component c in cs) if (!c.destroyed && c.enableSent) Disable(c);
			foreach (Component c in cs) if (!c.destroyed && c.awoken && c is MonoBehaviour) Messages.Send(c, "OnDestroy");
			foreach (Component c in cs) Kill(c);
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour mb) mb.StopAllCoroutines();
			c.destroyed = true;
		}

		static void Cleanup()
		{
			dirty = false;
			objects.RemoveAll(g => g.destroyed);
			comps.RemoveAll(c => c.destroyed);
			Physics.Cleanup();
			Camera.all.RemoveAll(c => c.destroyed);
		}

		// ---- batches (scene building, Instantiate): messages wait until the batch ends ----
		internal static void BeginBatch() => deferDepth++;
		internal static void EndBatch(GameObject root)
		{
			if (root != null) touched.Add(root);
			if (--deferDepth > 0) return;
			var list = touched.Distinct().ToList();
			touched.Clear();
			Refresh(list);
		}

		/// <summary>For tests: back to an empty world (scene registrations are kept).</summary>
		public static void Reset()
		{
			DestroySceneRoots();
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) Kill(c); }
			objects.Clear(); comps.Clear(); routines.Clear(); destroys.Clear(); touched.Clear();
			Physics.Reset(); Camera.all.Clear();
			resources.Clear();
			Input.Reset();
			pendingScene = null; pendingOp = null; deferDepth = 0; dirty = false;
			gameTime = 0; stepCount = 0;
			Time.timeScale = 1f; Time.deltaTime = 0f;
			QuitRequested = false; ActiveSceneName = null;
		}
		static void DestroySceneRoots()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.prefab && go.transform.parent == null) DestroyNow(go);
		}
	}

	/// <summary>Instantiate: copies a hierarchy and its components' fields, pointing references inside the copy at the copy.</summary>
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> plainCache = new Dictionary<Type, bool>();
		static readonly object Keep = new object();

		public static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) return CloneAsset(original);

			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			Engine.BeginBatch();
			GameObject copy = null;
			try
			{
				copy = CopyTree(srcGo, map);
				copy.name = srcGo.name + "(Clone)";
				Transform t = copy.transform;
				if (parent != null) t.SetParent(parent, worldSpace);
				if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
				foreach (var pair in map.ToArray())
					if (pair.Key is Component sc && !(sc is Transform)) { CopyFields(sc, pair.Value, map); ((Component)pair.Value).OnCloned(); }
			}
			finally { Engine.EndBatch(copy); }
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component n = go.AddComponentSilently(c.GetType());
					if (c is Behaviour b) ((Behaviour)n).on = b.on;
					map[c] = n;
				}
			foreach (Transform child in st.children) CopyTree(child.gameObject, map).transform.SetParent(t, false);
			return go;
		}

		static Object CloneAsset(Object original)
		{
			Object copy = original.ShallowCopy();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		/// <summary>Instance fields of the type and its bases, stopping at the engine's own base classes.</summary>
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] fs)) return fs;
			var list = new List<FieldInfo>();
			// Every instance field is taken, so private fields without SerializeField are copied
			// too. Unity's Instantiate goes through serialization, so such fields on its copy keep
			// their initial values instead.
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return fieldCache[type] = list.ToArray();
		}

		/// <summary>Copies each field of src into dst; a Keep field leaves dst's own value, or takes src's when keepOwn is false.</summary>
		static void CopyFields(object src, object dst, Dictionary<object, object> map, bool keepOwn = true)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				object v = f.GetValue(src), c = Copy(v, map);
				if (c != Keep) f.SetValue(dst, c);
				else if (!keepOwn) f.SetValue(dst, v);
			}
		}

		/// <summary>Types holding no references at all: copied as they are.</summary>
		static bool Plain(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (!t.IsValueType) return false;
			if (plainCache.TryGetValue(t, out bool p)) return p;
			plainCache[t] = true;
			return plainCache[t] = Fields(t).All(f => Plain(f.FieldType));
		}

		/// <summary>The copied value of a field; Keep leaves the new component's own initial value.</summary>
		static object Copy(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			Type t = v.GetType();
			if (Plain(t)) return v;
			if (v is Object o) return map.TryGetValue(o, out object n) ? n : o;
			if (map.TryGetValue(v, out object done)) return done;
			if (t.IsValueType)
			{
				CopyFields(v, v, map);
				return v;
			}
			if (v is Array a && a.Rank == 1)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) { object e = Copy(a.GetValue(i), map); na.SetValue(e == Keep ? a.GetValue(i) : e, i); }
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object e in (IList)v) { object c = Copy(e, map); nl.Add(c == Keep ? e : c); }
				return nl;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !(v is Delegate) && !(t.Namespace ?? "").StartsWith("System"))
			{
				object n = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = n;
				CopyFields(v, n, map, false);
				return n;
			}
			return Keep;
		}
	}
}
