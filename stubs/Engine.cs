// Stand-in for the Unity engine's player loop: the host's side of it. The host hands in the build
// list and a builder of each scene's objects, then runs one frame at a time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameTime = 1f / 30f;
		public static string[] scenes = new string[0];
		public static Action<int> build;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> log = new List<string>();
		public static bool quit;
		/// <summary>The main camera's last image, after its image effects.</summary>
		public static RenderTexture screen;
		internal static int pendingLevel = -1;
		private static List<Collider[]> touching = new List<Collider[]>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// A clean engine: no scene, empty PlayerPrefs, time 0, no input, an 800x480 screen.
		/// </summary>
		public static void Reset()
		{
			Unload();
			PlayerPrefs.prefs.Clear();
			Resources.loaded.Clear();
			Prime31.GoogleIAB.reset();
			log.Clear();
			quit = false;
			screen = null;
			pendingLevel = -1;
			Time.time = 0;
			Input.mouseHeld = Input.mouseWasHeld = false;
			Input.keysHeld.Clear();
			Input.keysWereHeld.Clear();
			Screen.width = 800;
			Screen.height = 480;
			GUI.drawn.Clear();
		}

		public static void Load(int index)
		{
			Unload();
			Application.loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			Print("scene " + index + " " + scenes[index]);
			build(index);
		}

		private static void Unload()
		{
			foreach (GameObject o in objects.ToArray()) {
				if (o.activeInHierarchy)
					foreach (Component c in o.components)
						Send(c, "OnDisable");
				Object.Destroy(o);
			}
			touching.Clear();
		}

		public static void Print(string line)
		{
			log.Add(line);
			Console.WriteLine(line);
		}

		/// <summary>
		/// Start for new scripts, Update, collisions, OnMouseDown, one GUI pass, the camera's image
		/// effects, then a scene load that was asked for.
		/// </summary>
		public static void Frame()
		{
			Time.time += frameTime;
			Time.timeSinceLevelLoad += frameTime;
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts().Where(s => !s.started).ToList()).Count > 0)
				foreach (MonoBehaviour s in fresh) {
					s.started = true;
					Send(s, "Start");
				}
			foreach (MonoBehaviour s in Scripts())
				if (s && s.gameObject.activeInHierarchy)
					Send(s, "Update");
			Collide();
			RaycastHit hit;
			Camera cam = Camera.main;
			if (Input.GetMouseButtonDown(0) && cam && Physics.Raycast(cam.ScreenToWorldPoint(Input.mousePosition), cam.transform.TransformDirection(new Vector3(0, 0, 1)), out hit, 1000))
				hit.collider.gameObject.SendMessage("OnMouseDown", null);
			GUI.drawn.Clear();
			GUI.click = Input.GetMouseButtonUp(0) ? new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0) : (Vector3?)null;
			GUI.inPass = true;
			foreach (MonoBehaviour s in Scripts()) {
				GUI.skin = null;
				GUI.enabled = true;
				GUI.groups.Clear();
				Send(s, "OnGUI");
			}
			GUI.inPass = false;
			if (cam) {
				screen = new RenderTexture();
				foreach (Component c in cam.gameObject.components.ToArray()) {
					RenderTexture next = new RenderTexture();
					if (Send(c, "OnRenderImage", screen, next))
						screen = next;
				}
			}
			Input.mouseWasHeld = Input.mouseHeld;
			Input.keysWereHeld = new HashSet<KeyCode>(Input.keysHeld);
			if (pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
			}
		}

		private static List<MonoBehaviour> Scripts()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>
		/// Boxes of different roots that overlap: OnTriggerEnter where one is a trigger, else
		/// OnCollisionEnter, OnCollisionStay and OnCollisionExit, each to the box's object and those above.
		/// </summary>
		private static void Collide()
		{
			Collider[] boxes = Object.FindObjectsOfType<Collider>();
			List<Collider[]> now = new List<Collider[]>();
			for (int i = 0; i < boxes.Length; i++)
				for (int j = i + 1; j < boxes.Length; j++) {
					Collider a = boxes[i], b = boxes[j];
					if (Root(a.transform) != Root(b.transform) && a.min.x < b.max.x && b.min.x < a.max.x
						&& a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)
						now.Add(new[] { a, b });
				}
			foreach (Collider[] pair in now) {
				bool fresh = !touching.Any(p => p[0] == pair[0] && p[1] == pair[1]);
				if (pair[0].isTrigger || pair[1].isTrigger) {
					if (fresh) {
						Notify(pair[0], "OnTriggerEnter", pair[1]);
						Notify(pair[1], "OnTriggerEnter", pair[0]);
					}
					continue;
				}
				if (fresh)
					Contact(pair, "OnCollisionEnter");
				Contact(pair, "OnCollisionStay");
			}
			foreach (Collider[] pair in touching)
				if (pair[0] && pair[1] && !pair[0].isTrigger && !pair[1].isTrigger && !now.Any(p => p[0] == pair[0] && p[1] == pair[1]))
					Contact(pair, "OnCollisionExit");
			touching = now;
		}

		private static Transform Root(Transform t)
		{
			return t.parent == null ? t : Root(t.parent);
		}

		private static void Contact(Collider[] pair, string message)
		{
			for (int side = 0; side < 2; side++) {
				Collision collision = new Collision();
				collision.contacts = new[] { new ContactPoint { thisCollider = pair[side], otherCollider = pair[1 - side] } };
				Notify(pair[side], message, collision);
			}
		}

		private static void Notify(Collider box, string message, object value)
		{
			for (Transform t = box.transform; t != null; t = t.parent)
				t.gameObject.SendMessage(message, value);
		}

		/// <summary>
		/// Calls the component's method of that name, if it has one, with as many of args as it takes.
		/// </summary>
		internal static bool Send(Component c, string method, params object[] args)
		{
			string key = c.GetType().FullName + "." + method;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == method);
			if (m == null)
				return false;
			try {
				m.Invoke(c, args.Take(m.GetParameters().Length).ToArray());
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}
