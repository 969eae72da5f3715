// Stand-in for the game engine's player loop, scene loading and message dispatch. This class is the
// stand-in's own, not engine API: the host registers scenes and assets here, steps frames, feeds
// input and contacts, reads what was drawn, played and logged, and resets everything between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class StandIn
	{
		/// <summary>One frame, and one fixed step, at 50 frames a second.</summary>
		public const float FixedStep = 0.02f;
		const float Epsilon = 0.0001f;

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		class Contact
		{
			public GameObject a, b;
			public bool trigger;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly List<Contact> contacts = new List<Contact>();
		static readonly HashSet<GameObject> visible = new HashSet<GameObject>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;

		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static readonly List<Touch> Touches = new List<Touch>();
		/// <summary>GUI.DrawTexture calls of the last frame.</summary>
		public static readonly List<string> Drawn = new List<string>();
		/// <summary>Music and sounds played since the host last cleared the list.</summary>
		public static readonly List<string> Played = new List<string>();
		public static readonly List<string> Log = new List<string>();
		public static readonly List<string> Errors = new List<string>();
		public static TextWriter Output = Console.Out;
		public static string DataPath = ".";
		public static string SceneName = string.Empty;
		public static int SceneIndex;
		public static string PendingScene;
		public static bool QuitRequested;
		public static float GameTime;
		public static int Frame;

		public static void Reset(string dataPath)
		{
			foreach (GameObject go in objects.ToArray())
				DestroyNow(go);
			foreach (IList list in new IList[] { objects, sceneOrder, invokes, coroutines, destroys, contacts, Touches, Drawn, Played, Log, Errors })
				list.Clear();
			scenes.Clear();
			visible.Clear();
			Assets.Clear();
			KeysDown.Clear();
			Axes.Clear();
			DataPath = dataPath;
			Directory.CreateDirectory(dataPath);
			SceneName = string.Empty;
			PendingScene = null;
			QuitRequested = false;
			Time.timeScale = 1f;
			GameTime = 0f;
			Frame = 0;
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
			sceneOrder.Add(name);
		}

		/// <summary>
		/// Runs a builder; then every live, active script it made wakes, after all its fields are set.
		/// </summary>
		public static void Build(Action build)
		{
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
				Wake(go, false);
		}

		/// <summary>
		/// Makes a template an asset: not live, not found by tag, copied by Instantiate.
		/// </summary>
		public static GameObject MakeAsset(GameObject template)
		{
			template.live = false;
			objects.Remove(template);
			foreach (Transform child in template.transform)
				MakeAsset(child.gameObject);
			return template;
		}

		/// <summary>
		/// Scenes are torn down and built within this call; Unity's SceneManager.LoadScene finishes
		/// loading on the next frame, which Step imitates only for a load left in PendingScene.
		/// </summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (ReferenceEquals(go.transform.parent, null) && !go.kept)
					DestroyNow(go);
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' is not registered");
				return;
			}
			SceneName = name;
			SceneIndex = sceneOrder.IndexOf(name);
			Build(build);
		}

		public static GameObject[] Live()
		{
			return objects.ToArray();
		}

		/// <summary>
		/// The first live object of that name, an active one before an inactive one.
		/// </summary>
		public static GameObject Find(string name)
		{
			GameObject inactive = null;
			foreach (GameObject go in objects)
				if (go.name == name)
				{
					if (go.activeInHierarchy)
						return go;
					if (inactive == null)
						inactive = go;
				}
			return inactive;
		}

		public static void Broadcast(string method, object value)
		{
			foreach (GameObject go in Live())
				Message(go, method, value);
		}

		/// <summary>
		/// One frame: Start, FixedUpdate (while time runs), Update, due Invokes, coroutines, Start of
		/// scripts made in this frame, OnGUI,
		/// contact Stay messages, visibility messages, then destroys and a pending scene load.
		/// </summary>
		public static void Step()
		{
			Frame++;
			GameTime += Time.deltaTime;
			StartPending();
			bool running = Time.timeScale > 0;
			// FixedUpdate runs exactly once per Step, and only while timeScale is above zero;
			// Unity instead runs it as many times as the accumulated fixed steps call for, which
			// can be zero or several in one frame.
			if (running)
				CallAll("FixedUpdate");
			CallAll("Update");
			foreach (Invocation inv in invokes.ToArray())
				if (inv.target.destroyed)
					invokes.Remove(inv);
				else if (GameTime + Epsilon >= inv.due)
				{
					invokes.Remove(inv);
					Call(inv.target, inv.method, null, false);
				}
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
					coroutines.Remove(co);
				else if (co.startFrame != Frame && GameTime + Epsilon >= co.resumeAt)
					Advance(co);
			StartPending();
			Drawn.Clear();
			CallAll("OnGUI");
			if (running)
				foreach (Contact c in contacts.ToArray())
					if (c.a.activeInHierarchy && c.b.activeInHierarchy)
						Touching(c, "Stay");
			UpdateVisibility();
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (GameTime + Epsilon >= d.Value)
				{
					destroys.Remove(d);
					DestroyNow(d.Key);
				}
			KeysDown.Clear();
			Touches.Clear();
			if (PendingScene != null)
			{
				string name = PendingScene;
				PendingScene = null;
				LoadScene(name);
			}
		}

		/// <summary>
		/// Two objects start touching: trigger messages when either collider is a trigger,
		/// collision messages otherwise; Stay follows each fixed step until EndContact.
		/// </summary>
		public static void BeginContact(GameObject a, GameObject b)
		{
			// A contact begins for any two objects, with or without a Rigidbody2D; in Unity,
			// collision and trigger messages need a Rigidbody2D on at least one of the pair.
			if (contacts.Exists(c => (c.a == a && c.b == b) || (c.a == b && c.b == a)))
				return;
			Collider2D ca = a.GetComponent<Collider2D>();
			Collider2D cb = b.GetComponent<Collider2D>();
			Contact contact = new Contact { a = a, b = b, trigger = (ca != null && ca.isTrigger) || (cb != null && cb.isTrigger) };
			contacts.Add(contact);
			Touching(contact, "Enter");
		}

		public static void EndContact(GameObject a, GameObject b)
		{
			Contact contact = contacts.Find(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));
			if (contact == null)
				return;
			contacts.Remove(contact);
			Touching(contact, "Exit");
		}

		static void Touching(Contact c, string kind)
		{
			Collider2D ca = c.a.GetComponent<Collider2D>();
			Collider2D cb = c.b.GetComponent<Collider2D>();
			if (c.trigger)
			{
				Message(c.a, "OnTrigger" + kind + "2D", cb);
				Message(c.b, "OnTrigger" + kind + "2D", ca);
			}
			else
			{
				Message(c.a, "OnCollision" + kind + "2D", new Collision2D(cb));
				Message(c.b, "OnCollision" + kind + "2D", new Collision2D(ca));
			}
		}

		static void UpdateVisibility()
		{
			// Only Camera.main is checked here; Unity sends OnBecameVisible and OnBecameInvisible
			// for a renderer seen by any camera.
			Camera cam = Camera.main;
			foreach (GameObject go in Live())
			{
				Renderer r = go.GetComponent<Renderer>();
				bool sees = r != null && r.enabled && go.activeInHierarchy && cam != null && cam.Sees(go.transform.position);
				if (sees && visible.Add(go))
					Message(go, "OnBecameVisible", null);
				else if (!sees && visible.Remove(go))
					Message(go, "OnBecameInvisible", null);
			}
		}

		/// <summary>
		/// Start runs once for each woken script before its first Update, and before the frame is
		/// drawn for one made during this frame.
		/// </summary>
		static void StartPending()
		{
			foreach (MonoBehaviour mb in Scripts())
				if (mb.awoken && !mb.started && !mb.destroyed)
				{
					mb.started = true;
					Call(mb, "Start", null, false);
				}
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
							found.Add((MonoBehaviour)c);
			return found;
		}

		static void CallAll(string method)
		{
			foreach (MonoBehaviour mb in Scripts())
				if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy)
					Call(mb, method, null, false);
		}

		static void Message(GameObject go, string method, object value)
		{
			if (go.destroyed || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
					Call(c, method, value, true);
		}

		/// <summary>
		/// Calls a script's method by name, public or not; false when it has none. An exception in
		/// the method is logged and the frame goes on, as in the engine.
		/// </summary>
		internal static bool Call(Component target, string method, object value, bool passValue)
		{
			MethodInfo info;
			string key = target.GetType().FullName + "." + method;
			if (!methods.TryGetValue(key, out info))
			{
				for (Type t = target.GetType(); info == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == method && m.GetParameters().Length <= 1)
						{
							info = m;
							break;
						}
				methods[key] = info;
			}
			if (info == null)
				return false;
			try
			{
				object result = info.Invoke(target, info.GetParameters().Length == 0 ? null : new object[] { passValue ? value : null });
				if (result is IEnumerator)
					StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
			return true;
		}

		internal static void Created(GameObject go)
		{
			objects.Add(go);
		}

		internal static void Added(Component component)
		{
			if (!building && component.gameObject.live)
				Wake(component.gameObject, false);
		}

		internal static void ActiveChanged(GameObject go)
		{
			if (!building && go.live && go.activeInHierarchy)
				Wake(go, true);
		}

		static void Wake(GameObject go, bool children)
		{
			if (!go.activeInHierarchy || go.destroyed)
				return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.awoken)
				{
					mb.awoken = true;
					Call(mb, "Awake", null, false);
				}
			}
			if (children)
				foreach (Transform child in go.transform)
					Wake(child.gameObject, true);
		}

		internal static void Invoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new Invocation { target = target, method = method, due = GameTime + time });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (Advance(co))
				coroutines.Add(co);
			return co;
		}

		static bool Advance(Coroutine co)
		{
			co.startFrame = Frame;
			bool more;
			try
			{
				more = co.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more)
			{
				coroutines.Remove(co);
				return false;
			}
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			// Only WaitForSeconds delays a coroutine here; any other yielded value, a nested
			// coroutine or WaitForEndOfFrame included, resumes it on the next frame, whereas Unity
			// waits for a nested coroutine to finish.
			co.resumeAt = wait == null ? 0f : GameTime + wait.seconds;
			return true;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null))
				destroys.Add(new KeyValuePair<Object, float>(obj, GameTime + t));
		}

		/// <summary>
		/// No OnDisable or OnDestroy message reaches a destroyed script here, unlike Unity, which
		/// calls OnDestroy on a script whose object had been active.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (ReferenceEquals(go, null))
			{
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (!ReferenceEquals(go.transform.parent, null))
				go.transform.parent.children.Remove(go.transform);
			DestroyTree(go);
		}

		static void DestroyTree(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform)
				DestroyTree(child.gameObject);
			objects.Remove(go);
			visible.Remove(go);
			contacts.RemoveAll(c => c.a == go || c.b == go);
		}

		/// <summary>
		/// Copies an object with its children and scripts; references inside the copied tree point
		/// at the copies. A copy of an active object wakes at once.
		/// </summary>
		internal static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, map);
			copy.name = source.name + "(Clone)";
			foreach (Object made in map.Values)
				if (made is Component && !(made is Transform))
					Remap((Component)made, map);
			if (!building)
				Wake(copy, true);
			return map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			RectTransform from = (RectTransform)source.transform;
			RectTransform to = (RectTransform)go.transform;
			to.localPosition = from.localPosition;
			to.localScale = from.localScale;
			to.rotation = from.rotation;
			to.sizeDelta = from.sizeDelta;
			map[source] = go;
			map[from] = to;
			foreach (Component c in source.components)
				if (c != from)
				{
					Component made = c.Copy();
					MonoBehaviour mb = made as MonoBehaviour;
					if (mb != null)
						mb.awoken = mb.started = false;
					go.Attach(made);
					map[c] = made;
				}
			foreach (Transform child in from)
				Copy(child.gameObject, map).transform.SetParent(to, false);
			return go;
		}

		static void Remap(Component made, Dictionary<Object, Object> map)
		{
			for (Type t = made.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(made);
					Object target;
					if (value is Object && map.TryGetValue((Object)value, out target))
						f.SetValue(made, target);
					else if (value is Object[])
					{
						Array items = (Array)((Array)value).Clone();
						for (int i = 0; i < items.Length; i++)
							if (items.GetValue(i) != null && map.TryGetValue((Object)items.GetValue(i), out target))
								items.SetValue(target, i);
						f.SetValue(made, items);
					}
				}
		}

		internal static void Write(string line)
		{
			Log.Add(line);
			if (Output != null)
				Output.WriteLine(line);
		}
	}
}
