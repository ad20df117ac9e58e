// Stand-in for the Unity engine (UnityEngine): plain runtime so the game's scripts run without Unity.
// This file: time, input, screen, camera, application, logging, resources, yield instructions,
// and the components and assets that only hold what they are given (renderers, materials, animator, particles...).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.gameTime;
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	/// <summary>Keys and the pointer as the start holds them (see Engine.HoldKey / SetPointer).</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>(), current = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
		internal static bool pointerHeld;
		internal static Vector3 pointerWorld;

		internal static void BeginStep()
		{
			current = pending; pending = new HashSet<KeyCode>();
		}
		internal static void EndStep()
		{
			last = current;
			current = new HashSet<KeyCode>();
		}
		internal static void Reset()
		{
			pending.Clear(); current.Clear(); last.Clear();
			pointerHeld = false;
		}

		public static bool GetKey(KeyCode key) => current.Contains(key);
		/// <summary>True in the step a key is first held, not while it stays held.</summary>
		public static bool GetKeyDown(KeyCode key) => current.Contains(key) && !last.Contains(key);

		/// <summary>
		/// Only button 0 is modelled here: buttons 1 and 2 always read false, unlike Unity, which
		/// reports the real mouse buttons.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && pointerHeld;
		/// <summary>The screen point of the held pointer's world point, through the current main camera.</summary>
		public static Vector3 mousePosition
		{
			get
			{
				Camera cam = Camera.main;
				// Without a main camera this stub returns the raw world point as if it were a
				// screen point; Unity always reports pixel coordinates.
				Vector3 s = cam != null ? cam.WorldToScreenPoint(pointerWorld) : pointerWorld;
				return new Vector3(s.x, s.y, 0);
			}
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 by 1280 and not settable from outside, unlike Unity, which reports the
		/// actual window or display size. Camera aspect and every screen conversion follow these
		/// values.
		/// </summary>
		public static int width { get; private set; } = 720;
		public static int height { get; private set; } = 1280;
	}


	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static void Quit() => Engine.QuitRequested = true;
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
	}

	/// <summary>Writes to standard error.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(Text(message));
		/// <summary>
		/// This stub ignores the context object; Unity uses it to highlight that object when the
		/// message is clicked in the editor console.
		/// </summary>
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + Text(message));
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + Text(message));
		public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
		static string Text(object m) => m == null ? "Null" : m.ToString();
	}

	/// <summary>Returns the prefab the start registered under the path (Engine.RegisterResource), else null.</summary>
	public static class Resources
	{
		public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object o) && o != null ? o : null;
	}

	// ---- yield instructions ----
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>0.9 while the load waits for the end of the step (as Unity reports before activation), 1 when done.</summary>
		public float progress { get; internal set; } = 0.9f;
	}

	// ---- camera ----

	/// <summary>Orthographic by default; converts between world, screen (Screen.width x height) and viewport points.</summary>
	public class Camera : Behaviour
	{
		internal static readonly List<Camera> all = new List<Camera>();
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>The first enabled camera on an active scene object tagged MainCamera.</summary>
		public static Camera main => all.FirstOrDefault(c => c.Running && c.CompareTag("MainCamera"));

		/// <summary>Always orthographic.</summary>
		float HalfHeight => orthographicSize;
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight;
			return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			float h = HalfHeight;
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3(l.x / (2f * h * aspect) + 0.5f, l.y / (2f * h) + 0.5f, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
	}

	// ---- things that hold what they are given and draw nothing ----
	public class Texture : Object
	{
		public Texture() { name = "Texture"; }
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}
	public class Sprite : Object
	{
		public Sprite() { name = "Sprite"; }
		public Sprite(string name) { this.name = name; }
	}
	public class AudioClip : Object
	{
		public AudioClip() { name = "AudioClip"; }
		public AudioClip(string name) { this.name = name; }
		public float length { get; set; }
	}
	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { name = "Material"; }
		public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		T Get<T>(string key, T fallback) => props.TryGetValue(key, out object v) && v is T t ? t : fallback;
		public void SetColor(string n, Color c) => props[n] = c;
		public Color GetColor(string n) => Get(n, Color.white);
		public void SetTexture(string n, Texture t) => props[n] = t;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public void SetTextureOffset(string n, Vector2 v) => props[n + "_ST_offset"] = v;
	}

	public class Renderer : Component
	{
		bool on = true;
		Material shared, own;
		public bool enabled { get => on; set => on = value; }
		internal override bool IsOn => on;
		internal override void OnCloned() => own = null;
		/// <summary>Reading material gives this renderer its own copy of the shared one, as Unity does.</summary>
		public Material material
		{
			get { if (own == null) { own = shared != null ? new Material(shared) : new Material(); shared = own; } return own; }
			set { own = value; shared = value; }
		}
		/// <summary>
		/// When none was set, reading gives a new empty material here, unlike Unity, which returns
		/// null. Setting it also drops any own copy, so the next read of material copies the new
		/// shared one.
		/// </summary>
		public Material sharedMaterial { get => shared ??= new Material(); set { shared = value; own = null; } }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public Vector3 GetPosition(int index) => points[index];
		public float endWidth { get; set; } = 1f;
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }
	}

	// ---- animation ----
	/// <summary>No clips run, so there is no state to report.</summary>
	public struct AnimatorStateInfo { }
	/// <summary>Keeps the parameters it is given; no clips run.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();

		/// <summary>FNV-1a: the same number for the same name in every run.</summary>
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
			return (int)h;
		}
		public void SetInteger(string n, int v) => parameters[StringToHash(n)] = v;
		public void SetTrigger(int id) => parameters[id] = true;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => default;
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	/// <summary>Cubic Hermite curve through its keys (clamped at both ends).</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			if (t >= keys[^1].time) return keys[^1].value;
			int i = 0;
			while (t > keys[i + 1].time) i++;
			Keyframe a = keys[i], b = keys[i + 1];
			float dt = b.time - a.time, s = (t - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2 * s3 - 3 * s2 + 1) * a.value + (s3 - 2 * s2 + s) * dt * a.outTangent + (-2 * s3 + 3 * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}

	/// <summary>Alive while playing and for main.duration after Play (unless it loops).</summary>
	public class ParticleSystem : Component
	{
		internal float duration = 5f, playStart;
		internal bool loop, playOnAwake = true, playing;
		public struct MainModule
		{
			internal ParticleSystem ps;
			public float duration { get => ps.duration; set => ps.duration = value; }
			public bool loop { get => ps.loop; set => ps.loop = value; }
			public bool playOnAwake { get => ps.playOnAwake; set => ps.playOnAwake = value; }
		}
		public MainModule main => new MainModule { ps = this };
		public bool isPlaying => playing && (loop || Time.time - playStart < duration);

		public void Play() => Play(true);
		public void Play(bool withChildren)
		{
			playing = true; playStart = Time.time;
			if (withChildren) foreach (ParticleSystem p in Children()) { p.playing = true; p.playStart = Time.time; }
		}
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (ParticleSystem p in Children()) p.playing = false; }
		public bool IsAlive() => IsAlive(true);
		public bool IsAlive(bool withChildren) => isPlaying || (withChildren && Children().Any(p => p.isPlaying));
		IEnumerable<ParticleSystem> Children() => GetComponentsInChildren<ParticleSystem>(true).Where(p => p != this);
		internal override void OnRunStart() { if (playOnAwake) { playing = true; playStart = Time.time; } }
	}

	// ---- attributes ----
	public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}

}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public string oldName { get; }
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
	}
}

namespace UnityEngine.UI
{
	/// <summary>Unity's built-in UI is not used (the game draws with NGUI); the namespace exists for its using lines.</summary>
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		internal string sceneName;
		public string name => sceneName;
		public bool IsValid() => sceneName != null && Engine.HasScene(sceneName);
		public override string ToString() => sceneName;
	}

	/// <summary>Loads happen at the end of the current step: every scene object is destroyed and the named scene is built.</summary>
	public static class SceneManager
	{

		public static Scene GetSceneByName(string name) => new Scene { sceneName = Engine.HasScene(name) ? name : null };
		/// <summary>
		/// Makes no scene active here: it gives true only when the named scene is already the
		/// active one, unlike Unity, which switches the active scene to any valid loaded scene.
		/// </summary>
		public static bool SetActiveScene(Scene scene) => scene.IsValid() && scene.name == Engine.ActiveSceneName;

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		/// <summary>The game loads Single only: Additive is not modelled and loads as Single.</summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Request(sceneName, null);
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			if (!Request(sceneName, op)) { op.isDone = true; op.progress = 1f; }
			return op;
		}

		static bool Request(string name, AsyncOperation op)
		{
			if (!Engine.HasScene(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered."); return false; }
			Engine.RequestScene(name, op);
			return true;
		}
	}
}
