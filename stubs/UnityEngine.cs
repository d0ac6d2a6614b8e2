// Stand-in for the Unity engine (namespace UnityEngine): a plain engine that renders nothing and
// holds only the members that the game's scripts call. Engine.cs beside it runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Escape }
	public enum ScreenOrientation { Landscape, LandscapeLeft }
	public enum RuntimePlatform { Android, LinuxPlayer }
	public enum FontStyle { Normal }
	public enum TouchPhase { Began, Moved, Ended }

	public class ExecuteInEditModeAttribute : Attribute { }

	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}

	/// <summary>
	/// Base of every engine object. A destroyed object equals null and converts to false.
	/// </summary>
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		private static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// A copy of a GameObject with copies of its components, placed at position.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only the object's own components are copied, shallowly, and the argument must be a
			// GameObject. Unity also copies children and accepts a component.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in source.components)
				copy.Attach((Component)c.MemberwiseClone());
			return copy;
		}

		/// <summary>
		/// The object is removed and marked destroyed at once, and its children are left alone.
		/// Unity destroys at the end of the frame, together with the children.
		/// </summary>
		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Component c in go.components)
					c.destroyed = true;
				Engine.objects.Remove(go);
			}
			obj.destroyed = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == active)
				return;
			// Only this object's own components get OnEnable or OnDisable, while Unity also
			// notifies the components of active children.
			active = value;
			foreach (Component c in components.ToArray())
				Engine.Send(c, value ? "OnEnable" : "OnDisable");
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			c.destroyed = false;
			MonoBehaviour script = c as MonoBehaviour;
			if (script != null)
				script.started = false;
			components.Add(c);
			if (activeInHierarchy)
				Engine.Send(c, "OnEnable");
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag); }

		/// <summary>
		/// Calls the named method of each of its scripts, private or not, with value where it takes one.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			// A method that no component has is skipped silently, while Unity by default logs an
			// error for a message with no receiver.
			foreach (Component c in components.ToArray())
				Engine.Send(c, methodName, value);
		}

		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		/// <summary>
		/// The world position is the parent's plus the local one, with the parent's rotation and
		/// scale ignored, unlike Unity.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// Turns by the given degrees about its own x, y and z axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Turn(0, 1, 0, yAngle) * Quaternion.Turn(1, 0, 0, xAngle) * Quaternion.Turn(0, 0, 1, zAngle);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		internal static Quaternion Turn(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public bool Contains(Vector3 point) { return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height; }
		public override string ToString() { return string.Format("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height); }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public class Texture : Object
	{
		public int width = 64, height = 64;
	}

	public class Texture2D : Texture { }

	/// <summary>
	/// An image that keeps the materials it was drawn through, in order.
	/// </summary>
	public class RenderTexture : Texture
	{
		public List<Material> passes = new List<Material>();
	}

	public class AudioClip : Object { }
	public class Shader : Object { }

	public class Material : Object
	{
		public Shader shader;
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }

		public void SetFloat(string key, float value) { values[key] = value; }
		public float GetFloat(string key) { return (float)values[key]; }
		public void SetVector(string key, Vector2 value) { values[key] = value; }
		public Vector2 GetVector(string key) { return (Vector2)values[key]; }
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
		{
			dest.passes = new List<Material>(source.passes);
			dest.passes.Add(mat);
		}
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState { background = new Texture2D() };
		public GUIStyleState active = new GUIStyleState { background = new Texture2D() };
		public int fontSize;
		public FontStyle fontStyle;
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public class Renderer : Component { }
	public class SpriteRenderer : Renderer { }

	public class Animation : Component
	{
		public string playing;
		/// <summary>
		/// This always returns true and only records the name, while Unity returns false when there
		/// is no clip of that name.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void Play() { played.Add(clip); }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
	}

	/// <summary>
	/// Looks along its z axis; a screen pixel is a fixed 1/40 of a world unit, centred on the camera.
	/// </summary>
	public class Camera : Component
	{
		const float pixelsPerUnit = 40;

		public static Camera main {
			get {
				GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
				return cam == null ? null : cam.GetComponent<Camera>();
			}
		}

		/// <summary>
		/// The camera's rotation is ignored and p.z is added to its world z. Unity uses p.z as the
		/// distance in front of the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return transform.position + new Vector3((p.x - Screen.width / 2) / pixelsPerUnit, (p.y - Screen.height / 2) / pixelsPerUnit, p.z);
		}
	}

	/// <summary>
	/// A box of size around its transform's position plus center, not turned with it.
	/// </summary>
	public class Collider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		/// <summary>
		/// The transform's scale is ignored here, while Unity scales a box collider with its
		/// transform.
		/// </summary>
		internal Vector3 min { get { return transform.position + center - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + center + size * 0.5f; } }
	}

	public class WheelCollider : Component
	{
		public float rpm;
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>
		/// Hits the nearest box that the ray enters within distance; a box the ray starts in is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float nearest = distance;
			foreach (Collider box in Object.FindObjectsOfType<Collider>()) {
				float enter = 0, leave = float.MaxValue;
				float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
				Vector3 min = box.min, max = box.max;
				float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3; i++) {
					if (d[i] == 0) {
						if (o[i] < lo[i] || o[i] > hi[i])
							leave = -1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					enter = Math.Max(enter, Math.Min(t1, t2));
					leave = Math.Min(leave, Math.Max(t1, t2));
				}
				if (enter > 0 && enter <= leave && enter <= nearest) {
					nearest = enter;
					hit.collider = box;
					hit.point = origin + direction * enter;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message == null ? "Null" : message.ToString()); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static ScreenOrientation orientation;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		/// <summary>
		/// This is fixed at one frame of 1/30 second, while Unity measures each frame.
		/// </summary>
		public static float deltaTime { get { return Engine.frameTime; } }
	}

	public struct Touch
	{
		public TouchPhase phase;
	}

	/// <summary>
	/// The host sets mousePosition (from the bottom left), mouseHeld and keysHeld; a press or release
	/// shows in the frame it starts in.
	/// </summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		internal static bool mouseWasHeld;
		internal static HashSet<KeyCode> keysWereHeld = new HashSet<KeyCode>();

		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { return new Touch(); }

		public static bool GetMouseButtonDown(int button) { return mouseHeld && !mouseWasHeld; }
		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && mouseWasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keysHeld.Contains(key) && !keysWereHeld.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !keysHeld.Contains(key) && keysWereHeld.Contains(key); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>
		/// This is fixed to LinuxPlayer whatever the host runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>
		/// Loads the scene at the end of this frame.
		/// </summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		/// <summary>
		/// A name that is not in the build list gives -1, which Engine.Frame ignores, so nothing
		/// loads. Unity logs an error instead.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.scenes, name)); }
		public static void Quit() { Engine.Print("Application.Quit"); Engine.quit = true; }
		/// <summary>
		/// This only prints the URL, and no browser opens.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("OpenURL " + url); }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void Save() { }
	}

	/// <summary>
	/// No art is here: each path loads a blank placeholder of the asked type, named by the path.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path, Type systemTypeInstance)
		{
			// This never returns null, since any path gives a cached blank asset. Unity returns
			// null for a path with no asset.
			string key = systemTypeInstance.Name + ":" + path;
			if (!loaded.ContainsKey(key)) {
				Object asset = (Object)Activator.CreateInstance(systemTypeInstance);
				asset.name = path;
				loaded[key] = asset;
			}
			return loaded[key];
		}
	}

	/// <summary>
	/// What a GUI pass drew: a texture by its name, a label by its text, a button by its skin's name.
	/// </summary>
	public class Drawn
	{
		public string kind, name;
		public Rect rect;
		public bool enabled;
		public override string ToString() { return kind + " " + name + " " + rect + (enabled ? "" : " off"); }
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static bool enabled = true;
		public static int depth;
		public static readonly List<Drawn> drawn = new List<Drawn>();
		internal static bool inPass;
		internal static Vector3? click;
		internal static readonly Stack<Rect> groups = new Stack<Rect>();

		private static Rect Draw(string kind, string name, Rect r)
		{
			foreach (Rect g in groups) {
				r.x += g.x;
				r.y += g.y;
			}
			// Outside a GUI pass nothing is recorded and no error is raised, while Unity throws
			// when GUI functions are called outside OnGUI.
			if (inPass)
				drawn.Add(new Drawn { kind = kind, name = name, rect = r, enabled = enabled });
			return r;
		}

		/// <summary>
		/// True in the pass where a finished click lies inside it; the first button that takes a
		/// click uses it up.
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			Rect r = Draw("button", skin == null ? text : skin.name, position);
			if (!inPass || !enabled || click == null || !r.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image) { Draw("texture", image.name, position); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { Draw("texture", image.name, position); }
		public static void Label(Rect position, string text) { Draw("label", text, position); }
		public static void BeginGroup(Rect position) { groups.Push(position); }
		public static void EndGroup() { groups.Pop(); }
	}
}
