// Stand-in for the Unity engine (UnityEngine): plain runtime so the game's scripts run without Unity.
// This file: time, input, screen, camera, application, logging, resources, yield instructions,
// and the components and assets that only hold what they are given (renderers, materials, animator, particles...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time => (float)Engine.gameTime;
		public static float timeScale { get; set; } = 1f;
		public static float unscaledDeltaTime => Engine.StepSeconds;
		public static float unscaledTime => (float)Engine.realTime;
		public static float realtimeSinceStartup => (float)Engine.realTime;
		public static float fixedDeltaTime { get; set; } = Engine.StepSeconds;
		public static float fixedTime => time;
		public static float smoothDeltaTime => deltaTime;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static float timeSinceLevelLoad => time;
		public static int frameCount { get; internal set; }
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
		internal static HashSet<KeyCode> pending = new HashSet<KeyCode>(), current = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
		internal static bool pointerHeld, heldThisStep, heldLastStep;
		internal static Vector3 pointerWorld;

		internal static void BeginStep()
		{
			current = pending; pending = new HashSet<KeyCode>();
			heldThisStep = pointerHeld;
		}
		internal static void EndStep()
		{
			previous = current; current = new HashSet<KeyCode>();
			heldLastStep = heldThisStep;
		}
		internal static void Reset()
		{
			pending.Clear(); current.Clear(); previous.Clear();
			pointerHeld = heldThisStep = heldLastStep = false;
		}

		public static bool GetKey(KeyCode key) => current.Contains(key);
		public static bool GetKeyDown(KeyCode key) => current.Contains(key) && !previous.Contains(key);
		public static bool GetKeyUp(KeyCode key) => previous.Contains(key) && !current.Contains(key);
		public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKey(k);
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
		public static bool GetKeyUp(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyUp(k);
		public static bool anyKey => current.Count > 0 || pointerHeld;
		public static bool anyKeyDown => current.Except(previous).Any() || GetMouseButtonDown(0);

		public static bool GetMouseButton(int button) => button == 0 && pointerHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && pointerHeld && !heldLastStep;
		public static bool GetMouseButtonUp(int button) => button == 0 && !pointerHeld && heldLastStep;
		/// <summary>The screen point of the held pointer's world point, through the current main camera.</summary>
		public static Vector3 mousePosition
		{
			get
			{
				Camera cam = Camera.main;
				Vector3 s = cam != null ? cam.WorldToScreenPoint(pointerWorld) : pointerWorld;
				return new Vector3(s.x, s.y, 0);
			}
		}
		public static bool mousePresent => true;
		public static bool multiTouchEnabled { get; set; }
		public static int touchCount => 0;
		public static float GetAxis(string axisName) => 0f;
		public static float GetAxisRaw(string axisName) => 0f;
		public static bool GetButton(string buttonName) => false;
		public static bool GetButtonDown(string buttonName) => false;
		public static bool GetButtonUp(string buttonName) => false;
		public static Vector3 acceleration => Vector3.zero;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 720;
		public static int height { get; private set; } = 1280;
		public static float dpi => 320f;
		public static bool fullScreen { get; set; }
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; fullScreen = fullscreen; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum SystemLanguage { English = 10, Korean = 23, Unknown = 42 }

	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static bool isMobilePlatform => false;
		public static bool runInBackground { get; set; }
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string version => "1.0";
		public static string productName => "Game";
		public static string identifier => "com.game";
		public static string persistentDataPath => System.IO.Path.GetTempPath();
		public static string dataPath => AppContext.BaseDirectory;
		public static string loadedLevelName => Engine.ActiveSceneName;
		public static int loadedLevel => Engine.sceneOrder.IndexOf(Engine.ActiveSceneName);
		public static void Quit() => Engine.QuitRequested = true;
		public static void Quit(int exitCode) => Quit();
		public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
		public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => "device-0";
		public static string deviceModel => "PC";
		public static string deviceName => Environment.MachineName;
		public static string operatingSystem => Environment.OSVersion.ToString();
		public static int systemMemorySize => 4096;
		public static int processorCount => Environment.ProcessorCount;
	}

	/// <summary>Writes to standard error.</summary>
	public static class Debug
	{
		public static bool isDebugBuild => true;
		public static void Log(object message) => Console.Error.WriteLine(Text(message));
		public static void Log(object message, Object context) => Log(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + Text(message));
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + Text(message));
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
		public static void LogException(Exception exception) { Engine.LastException = exception; Console.Error.WriteLine("Exception: " + exception); }
		public static void LogException(Exception exception, Object context) => LogException(exception);
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
		public static void Break() { }
		static string Text(object m) => m == null ? "Null" : m.ToString();
	}

	/// <summary>Returns the prefab the start registered under the path (Engine.RegisterResource), else null.</summary>
	public static class Resources
	{
		public static Object Load(string path) => Engine.resources.TryGetValue(path, out Object o) && o != null ? o : null;
		public static Object Load(string path, Type type) => Pick(Load(path), type);
		public static T Load<T>(string path) where T : Object => (T)Pick(Load(path), typeof(T));
		public static T[] LoadAll<T>(string path) where T : Object =>
			Engine.resources.Where(p => p.Key == path || p.Key.StartsWith(path.TrimEnd('/') + "/")).Select(p => Pick(p.Value, typeof(T))).OfType<T>().ToArray();
		public static Object[] LoadAll(string path) => LoadAll<Object>(path);
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true, progress = 1 };
		public static void UnloadAsset(Object o) { }
		static Object Pick(Object o, Type type)
		{
			if (o == null || type.IsInstanceOfType(o)) return o;
			if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return null;
		}
	}

	// ---- yield instructions ----
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		public float waitTime { get; set; }
		internal float time => waitTime;
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting => false;
	}
	/// <summary>Runs as a nested enumerator: each step it is asked keepWaiting.</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>0.9 while the load waits for the end of the step (as Unity reports before activation), 1 when done.</summary>
		public float progress { get; internal set; } = 0.9f;
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
		public event Action<AsyncOperation> completed;
		internal void Complete() => completed?.Invoke(this);
	}

	// ---- camera ----
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	/// <summary>Orthographic by default; converts between world, screen (Screen.width x height) and viewport points.</summary>
	public class Camera : Behaviour
	{
		internal static readonly List<Camera> all = new List<Camera>();
		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		/// <summary>The first enabled camera on an active scene object tagged MainCamera.</summary>
		public static Camera main => all.FirstOrDefault(c => !c.destroyed && c.on && c.gameObject.Live && c.CompareTag("MainCamera"));
		public static Camera current => main;
		public static Camera[] allCameras => all.Where(c => !c.destroyed && c.on && c.gameObject.Live).ToArray();
		public static int allCamerasCount => allCameras.Length;

		float HalfHeight => orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * 10f;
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
		public Bounds bounds => new Bounds(Vector3.zero, Vector3.one);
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
		public int renderQueue { get; set; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
		public Vector2 mainTextureScale { get => GetTextureScale("_MainTex"); set => SetTextureScale("_MainTex", value); }
		T Get<T>(string key, T fallback) => props.TryGetValue(key, out object v) && v is T t ? t : fallback;
		public void SetColor(string n, Color c) => props[n] = c;
		public Color GetColor(string n) => Get(n, Color.white);
		public void SetFloat(string n, float f) => props[n] = f;
		public float GetFloat(string n) => Get(n, 0f);
		public void SetInt(string n, int i) => props[n] = i;
		public int GetInt(string n) => Get(n, 0);
		public void SetVector(string n, Vector4 v) => props[n] = v;
		public Vector4 GetVector(string n) => Get(n, Vector4.zero);
		public void SetTexture(string n, Texture t) => props[n] = t;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public void SetTextureOffset(string n, Vector2 v) => props[n + "_ST_offset"] = v;
		public Vector2 GetTextureOffset(string n) => Get(n + "_ST_offset", Vector2.zero);
		public void SetTextureScale(string n, Vector2 v) => props[n + "_ST_scale"] = v;
		public Vector2 GetTextureScale(string n) => Get(n + "_ST_scale", Vector2.one);
		public bool HasProperty(string n) => props.ContainsKey(n);
	}

	public class Renderer : Component
	{
		bool on = true;
		Material shared, own;
		public bool enabled { get => on; set => on = value; }
		internal override bool IsOn => on;
		public bool isVisible => on && gameObject.Live;
		internal override void OnCloned() => own = null;
		/// <summary>Reading material gives this renderer its own copy of the shared one, as Unity does.</summary>
		public Material material
		{
			get { if (own == null) { own = shared != null ? new Material(shared) : new Material(); shared = own; } return own; }
			set { own = value; shared = value; }
		}
		public Material sharedMaterial { get => shared ??= new Material(); set { shared = value; own = null; } }
		public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
		public Material[] sharedMaterials { get => new[] { sharedMaterial }; set => sharedMaterial = value.Length > 0 ? value[0] : null; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public Vector2 size { get; set; } = Vector2.one;
	}
	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[2];
		public int positionCount { get => points.Length; set => Array.Resize(ref points, Math.Max(0, value)); }
		public int numPositions { get => positionCount; set => positionCount = value; }
		public void SetVertexCount(int count) => positionCount = count;
		public void SetPosition(int index, Vector3 position) => points[index] = position;
		public Vector3 GetPosition(int index) => points[index];
		public void SetPositions(Vector3[] positions) { positionCount = positions.Length; positions.CopyTo(points, 0); }
		public int GetPositions(Vector3[] positions) { Array.Copy(points, positions, Math.Min(points.Length, positions.Length)); return points.Length; }
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float widthMultiplier { get; set; } = 1f;
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public bool useWorldSpace { get; set; } = true;
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; }
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }
		public Vector2 pixelOffset { get; set; }
	}

	// ---- animation ----
	public struct AnimatorStateInfo
	{
		internal int nameHash;
		internal float start;
		public int shortNameHash => nameHash;
		public int fullPathHash => nameHash;
		public int nameHashValue => nameHash;
		public float length => 1f;
		public bool loop => false;
		public float speed => 1f;
		public float normalizedTime => Time.time - start;
		public bool IsName(string name) => Animator.StringToHash(name) == nameHash || Animator.StringToHash("Base Layer." + name) == nameHash;
		public bool IsTag(string tag) => false;
	}
	/// <summary>Keeps its parameters and the state last played; no clips run.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		int state;
		float stateStart;
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }

		/// <summary>FNV-1a: the same number for the same name in every run.</summary>
		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
			return (int)h;
		}
		T Get<T>(int id) => parameters.TryGetValue(id, out object v) && v is T t ? t : default;
		public void SetInteger(string n, int v) => parameters[StringToHash(n)] = v;
		public void SetInteger(int id, int v) => parameters[id] = v;
		public int GetInteger(string n) => Get<int>(StringToHash(n));
		public int GetInteger(int id) => Get<int>(id);
		public void SetFloat(string n, float v) => parameters[StringToHash(n)] = v;
		public void SetFloat(int id, float v) => parameters[id] = v;
		public float GetFloat(string n) => Get<float>(StringToHash(n));
		public float GetFloat(int id) => Get<float>(id);
		public void SetBool(string n, bool v) => parameters[StringToHash(n)] = v;
		public void SetBool(int id, bool v) => parameters[id] = v;
		public bool GetBool(string n) => Get<bool>(StringToHash(n));
		public bool GetBool(int id) => Get<bool>(id);
		public void SetTrigger(string n) => parameters[StringToHash(n)] = true;
		public void SetTrigger(int id) => parameters[id] = true;
		public void ResetTrigger(string n) => parameters.Remove(StringToHash(n));
		public void ResetTrigger(int id) => parameters.Remove(id);
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => Play(StringToHash(stateName), layer, normalizedTime);
		public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f) { state = stateNameHash; stateStart = Time.time; }
		public void CrossFade(string stateName, float duration) => Play(stateName);
		public void Rebind() { parameters.Clear(); state = 0; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { nameHash = state, start = stateStart };
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	/// <summary>Cubic Hermite curve through its keys (clamped at both ends).</summary>
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }
		public AnimationCurve(params Keyframe[] keys) { this.keys = (keys ?? new Keyframe[0]).OrderBy(k => k.time).ToArray(); }
		public int length => keys.Length;
		public Keyframe this[int index] => keys[index];
		public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
		public int AddKey(Keyframe key)
		{
			keys = keys.Append(key).OrderBy(k => k.time).ToArray();
			return Array.IndexOf(keys, key);
		}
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
		public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
		{
			float k = t1 != t0 ? (v1 - v0) / (t1 - t0) : 0;
			return new AnimationCurve(new Keyframe(t0, v0, 0, k), new Keyframe(t1, v1, k, 0));
		}
		public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1) => new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
		public static AnimationCurve Constant(float t0, float t1, float v) => new AnimationCurve(new Keyframe(t0, v), new Keyframe(t1, v));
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
			public float simulationSpeed { get; set; }
			public int maxParticles { get; set; }
		}
		public MainModule main => new MainModule { ps = this };
		public bool isPlaying => playing && (loop || Time.time - playStart < duration);
		public bool isStopped => !isPlaying;
		public bool isPaused => false;
		public int particleCount => isPlaying ? 1 : 0;
		public float time => isPlaying ? Time.time - playStart : 0f;

		public void Play() => Play(true);
		public void Play(bool withChildren)
		{
			playing = true; playStart = Time.time;
			if (withChildren) foreach (ParticleSystem p in Children()) { p.playing = true; p.playStart = Time.time; }
		}
		public void Stop() => Stop(true);
		public void Stop(bool withChildren) { playing = false; if (withChildren) foreach (ParticleSystem p in Children()) p.playing = false; }
		public void Pause(bool withChildren = true) { }
		public void Clear(bool withChildren = true) { }
		public void Emit(int count) { }
		public void Simulate(float t, bool withChildren = true, bool restart = true) { }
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
	[AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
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
	[AttributeUsage(AttributeTargets.Class)] public class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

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
		public int buildIndex => Engine.sceneOrder.IndexOf(sceneName);
		public bool isLoaded => sceneName != null && sceneName == Engine.ActiveSceneName;
		public bool IsValid() => sceneName != null && Engine.HasScene(sceneName);
		public int rootCount => Engine.SceneObjects.Count(g => g.transform.parent == null);
		public GameObject[] GetRootGameObjects() => Engine.SceneObjects.Where(g => g.transform.parent == null).ToArray();
		public override string ToString() => sceneName;
	}

	/// <summary>Loads happen at the end of the current step: every scene object is destroyed and the named scene is built.</summary>
	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static int sceneCount => Engine.ActiveSceneName != null ? 1 : 0;
		public static int sceneCountInBuildSettings => Engine.sceneOrder.Count;

		public static Scene GetActiveScene() => new Scene { sceneName = Engine.ActiveSceneName };
		public static Scene GetSceneByName(string name) => new Scene { sceneName = Engine.HasScene(name) ? name : null };
		public static Scene GetSceneAt(int index) => GetActiveScene();
		public static bool SetActiveScene(Scene scene) => scene.IsValid() && scene.name == Engine.ActiveSceneName;

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(int sceneBuildIndex) => LoadScene(NameAt(sceneBuildIndex));
		public static void LoadScene(string sceneName, LoadSceneMode mode) => Request(sceneName, mode, null);
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameAt(sceneBuildIndex));
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			var op = new AsyncOperation();
			if (!Request(sceneName, mode, op)) { op.isDone = true; op.progress = 1f; }
			return op;
		}
		public static AsyncOperation UnloadSceneAsync(string sceneName) => new AsyncOperation { isDone = true, progress = 1f };

		static string NameAt(int i) => i >= 0 && i < Engine.sceneOrder.Count ? Engine.sceneOrder[i] : "#" + i;
		static bool Request(string name, LoadSceneMode mode, AsyncOperation op)
		{
			if (!Engine.HasScene(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered."); return false; }
			if (mode == LoadSceneMode.Additive) { Engine.LoadSceneNow(name, true); if (op != null) { op.isDone = true; op.progress = 1f; } }
			else Engine.RequestScene(name, op);
			return true;
		}
		internal static void RaiseLoaded(string name, bool additive)
		{
			if (!additive) sceneUnloaded?.Invoke(new Scene());
			sceneLoaded?.Invoke(new Scene { sceneName = name }, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);
		}
	}
}
