// Stand-in for the Unity engine's player loop (the Unity engine is not available here): what Unity does for the game
// between frames, driven by the host (the start) at a fixed step: scene loading, prefab instantiation, the object
// lifecycle messages, coroutines, box-collider triggers, input and the reports of what a player sees or hears outside
// the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FixedStep = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<BoxCollider> colliders = new List<BoxCollider>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly List<GameObject> built = new List<GameObject>();
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<string, Func<GameObject>> factories = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
		static int building;
		static bool endOfFrame;

		internal static int pendingScene = -1;
		internal static int sceneIndex = -1;

		public static string sceneName { get; private set; }
		public static bool quitRequested { get; private set; }

		/// <summary>
		/// What a player sees or hears outside the screen, as it happens.
		/// </summary>
		public static event Action<string> Reported;

		public static void Report(string line)
		{
			if (Reported != null) Reported(line);
		}

		public static IEnumerable<GameObject> roots
		{
			get { return objects.Where(o => !o.destroyed && ReferenceEquals(o.transform.parent, null)).ToArray(); }
		}

		// Host side ------------------------------------------------------------------------------

		public static void RegisterScene(int index, string name, Action build)
		{
			scenes[index] = new KeyValuePair<string, Action>(name, build);
		}

		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			factories[path] = build;
		}

		public static void LoadFirstScene()
		{
			LoadScene(0);
		}

		public static void SetKey(KeyCode key, bool down) { Input.Set("key:" + key, down); }
		public static void SetButton(string name, bool down) { Input.Set("button:" + name, down); }
		public static void SetMouseButton(int button, bool down) { Input.Set("mouse:" + button, down); }

		public static void SendApplicationPause(bool pause)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.enabledState) Call(behaviour, "OnApplicationPause", pause);
			}
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FixedStep);
			for (int i = 0; i < frames && !quitRequested; i++) Step();
		}

		/// <summary>
		/// One frame, in Unity's order: triggers, Start, Update, coroutines, LateUpdate, end-of-frame coroutines,
		/// destruction, then a requested scene change.
		/// </summary>
		public static void Step()
		{
			// Every frame lasts exactly FixedStep of game time, and FixedUpdate and OnGUI are
			// never called. Unity's frames vary in length, and Unity also runs fixed physics steps
			// and GUI events.
			Time.Advance(FixedStep);
			Input.BeginFrame();
			Triggers();
			RunStarts();
			foreach (MonoBehaviour behaviour in Updating())
			{
				if (behaviour.enabledState) Call(behaviour, "Update");
			}
			RunCoroutines(false);
			foreach (MonoBehaviour behaviour in Updating())
			{
				if (behaviour.enabledState) Call(behaviour, "LateUpdate");
			}
			RunCoroutines(true);
			ProcessDestroys();
			if (pendingScene >= 0) LoadScene(pendingScene);
		}

		/// <summary>
		/// Those live when the pass begins: one enabled during the pass updates from the next frame.
		/// </summary>
		static MonoBehaviour[] Updating()
		{
			return behaviours.Where(b => b.started && b.enabledState).ToArray();
		}

		// Objects ---------------------------------------------------------------------------------

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building > 0) built.Add(go);
		}

		internal static void Added(Component component)
		{
			if (component is BoxCollider box) colliders.Add(box);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null) return;
			behaviours.Add(behaviour);
			if (building == 0) UpdateState(behaviour);
		}

		/// <summary>
		/// Builds a scene or a prefab copy; its objects wake (Awake, OnEnable) once the whole build is done.
		/// </summary>
		static GameObject Build(Func<GameObject> build)
		{
			GameObject root;
			building++;
			try
			{
				root = build();
			}
			finally
			{
				building--;
			}
			if (building == 0)
			{
				GameObject[] made = built.ToArray();
				built.Clear();
				List<GameObject> tops = new List<GameObject>();
				foreach (GameObject go in made)
				{
					Transform top = go.transform;
					while (!ReferenceEquals(top.parent, null)) top = top.parent;
					if (!tops.Contains(top.gameObject)) tops.Add(top.gameObject);
				}
				foreach (GameObject top in tops) RefreshTree(top);
			}
			return root;
		}

		internal static GameObject Prefab(string path)
		{
			GameObject prefab;
			if (prefabs.TryGetValue(path, out prefab)) return prefab;
			Func<GameObject> factory;
			if (!factories.TryGetValue(path, out factory))
			{
				Debug.LogError("no prefab at " + path);
				return null;
			}
			prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1), factory);
			prefabs[path] = prefab;
			return prefab;
		}

		/// <summary>
		/// Only a prefab held by Prefab can be copied here, by running its factory again to build a
		/// fresh tree. Unity's Instantiate also clones scene objects and single components; here
		/// those log an error and give null.
		/// </summary>
		internal static Object Instantiate(Object original)
		{
			GameObject prefab = original as GameObject;
			if (prefab == null || prefab.prefabFactory == null)
			{
				Debug.LogError("only prefabs can be instantiated here: " + original);
				return null;
			}
			return Build(prefab.prefabFactory);
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component component) go = component.gameObject;
			if (go == null) return;
			Transform top = go.transform;
			while (!ReferenceEquals(top.parent, null)) top = top.parent;
			top.gameObject.dontDestroyOnLoad = true;
		}

		internal static void Refresh(GameObject go)
		{
			if (building > 0 || go.prefabFactory != null || go.destroyed) return;
			RefreshTree(go);
		}

		internal static void RefreshBehaviour(MonoBehaviour behaviour)
		{
			if (building == 0) UpdateState(behaviour);
		}

		/// <summary>
		/// Every behaviour of the tree that became active wakes before any of them gets OnEnable.
		/// </summary>
		static void RefreshTree(GameObject go)
		{
			List<MonoBehaviour> tree = new List<MonoBehaviour>();
			CollectBehaviours(go, tree);
			foreach (MonoBehaviour behaviour in tree) Wake(behaviour);
			foreach (MonoBehaviour behaviour in tree) UpdateState(behaviour);
		}

		static void CollectBehaviours(GameObject go, List<MonoBehaviour> tree)
		{
			foreach (Component component in go.components)
			{
				if (component is MonoBehaviour behaviour) tree.Add(behaviour);
			}
			foreach (Transform child in go.transform.children) CollectBehaviours(child.gameObject, tree);
		}

		static void Wake(MonoBehaviour behaviour)
		{
			if (behaviour.destroyed || behaviour.awoken || !behaviour.gameObject.activeInHierarchy) return;
			behaviour.awoken = true;
			Call(behaviour, "Awake");
		}

		/// <summary>
		/// Awake the first time the object is active in the hierarchy; OnEnable / OnDisable as that and enabled change;
		/// an inactive object's coroutines stop.
		/// </summary>
		static void UpdateState(MonoBehaviour behaviour)
		{
			if (behaviour.destroyed) return;
			GameObject go = behaviour.gameObject;
			Wake(behaviour);
			bool live = behaviour.awoken && !behaviour.destroyed && behaviour.enabled && go.activeInHierarchy;
			if (live && !behaviour.enabledState)
			{
				behaviour.enabledState = true;
				Call(behaviour, "OnEnable");
			}
			else if (!live && behaviour.enabledState)
			{
				behaviour.enabledState = false;
				Call(behaviour, "OnDisable");
			}
			if (!go.activeInHierarchy) StopCoroutines(behaviour);
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go && go.prefabFactory != null) return;
			pendingDestroy.Add(obj);
		}

		static void ProcessDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object[] batch = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (Object obj in batch) DestroyNow(obj);
			}
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			colliders.RemoveAll(c => c.destroyed);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component component = (Component)obj;
				// A Transform is left in place without a word here. Unity also refuses to destroy
				// one, but it logs an error saying to destroy the GameObject instead.
				if (component is Transform) return;
				if (component is MonoBehaviour behaviour) Retire(behaviour);
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			Collect(go, tree);
			foreach (GameObject member in tree)
			{
				foreach (Component component in member.components.ToArray())
				{
					if (component is MonoBehaviour behaviour && behaviour.enabledState)
					{
						behaviour.enabledState = false;
						Call(behaviour, "OnDisable");
					}
				}
			}
			foreach (GameObject member in tree)
			{
				foreach (Component component in member.components.ToArray())
				{
					if (component is MonoBehaviour behaviour) Retire(behaviour);
				}
			}
			foreach (GameObject member in tree)
			{
				foreach (Component component in member.components) component.destroyed = true;
				member.destroyed = true;
			}
			if (!ReferenceEquals(go.transform.parent, null)) go.transform.parent.children.Remove(go.transform);
		}

		static void Retire(MonoBehaviour behaviour)
		{
			if (behaviour.enabledState)
			{
				behaviour.enabledState = false;
				Call(behaviour, "OnDisable");
			}
			StopCoroutines(behaviour);
			if (behaviour.awoken && !behaviour.destroyed) Call(behaviour, "OnDestroy");
			behaviour.destroyed = true;
		}

		static void Collect(GameObject go, List<GameObject> tree)
		{
			tree.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, tree);
		}

		// Scenes and the application --------------------------------------------------------------

		static void LoadScene(int index)
		{
			pendingScene = -1;
			KeyValuePair<string, Action> scene;
			if (!scenes.TryGetValue(index, out scene))
			{
				Debug.LogError("no scene " + index);
				return;
			}
			foreach (GameObject root in roots)
			{
				if (!root.dontDestroyOnLoad) DestroyNow(root);
			}
			ProcessDestroys();
			sceneIndex = index;
			sceneName = scene.Key;
			Report("scene: " + scene.Key);
			// No OnLevelWasLoaded message follows this build, unlike Unity 4's LoadLevel, which
			// sends it to the scripts once the new level is loaded.
			Build(() =>
			{
				scene.Value();
				return null;
			});
		}

		internal static void Quit()
		{
			if (quitRequested) return;
			Report("quit");
			quitRequested = true;
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.awoken && !behaviour.destroyed) Call(behaviour, "OnApplicationQuit");
			}
		}

		// Messages --------------------------------------------------------------------------------

		/// <summary>
		/// Calls a message method by name, whatever its access level, the most derived declaration first, as Unity does.
		/// An exception is logged and the frame goes on.
		/// </summary>
		internal static object Call(MonoBehaviour behaviour, string name, object argument = null)
		{
			MethodInfo method = FindMethod(behaviour.GetType(), name);
			if (method == null) return null;
			object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { argument };
			try
			{
				return method.Invoke(behaviour, arguments);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		static void LogException(Exception e)
		{
			Console.Error.WriteLine("exception: " + e);
		}

		// Start -----------------------------------------------------------------------------------

		static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour behaviour in behaviours.ToArray())
				{
					if (behaviour.started || !behaviour.enabledState) continue;
					behaviour.started = true;
					any = true;
					IEnumerator routine = Call(behaviour, "Start") as IEnumerator;
					if (routine != null) StartCoroutine(behaviour, routine);
				}
				if (!any) break;
			}
		}

		// Coroutines ------------------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in coroutines)
			{
				if (coroutine.owner == (object)owner && !coroutine.done)
				{
					coroutine.done = true;
					coroutine.stopped = true;
				}
			}
		}

		static void Advance(Coroutine coroutine)
		{
			if (coroutine.done) return;
			bool more;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				LogException(e);
				more = false;
			}
			if (coroutine.done) return;
			if (!more)
			{
				coroutine.done = true;
				foreach (Coroutine waiting in coroutines.ToArray())
				{
					if (!waiting.done && waiting.waitingFor == (object)coroutine) Advance(waiting);
				}
				return;
			}
			object current = coroutine.routine.Current;
			coroutine.waitingFor = current;
			coroutine.readyFrame = Time.frameCount + 1;
			if (current is WaitForSeconds wait) coroutine.resumeTime = Time.time + wait.seconds;
			if (current is WaitForEndOfFrame && !endOfFrame) coroutine.readyFrame = Time.frameCount;
		}

		static void RunCoroutines(bool atEndOfFrame)
		{
			endOfFrame = atEndOfFrame;
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.done || Time.frameCount < coroutine.readyFrame) continue;
				object waitingFor = coroutine.waitingFor;
				bool resume;
				if (waitingFor is WaitForEndOfFrame) resume = atEndOfFrame;
				else if (atEndOfFrame) resume = false;
				else if (waitingFor is WaitForSeconds) resume = Time.time >= coroutine.resumeTime;
				else if (waitingFor is Coroutine child) resume = child.done && !child.stopped;
				else resume = true;
				if (resume) Advance(coroutine);
			}
			coroutines.RemoveAll(c => c.done);
			endOfFrame = false;
		}

		// Triggers --------------------------------------------------------------------------------

		/// <summary>
		/// Box colliders of active objects that overlap in x and y get OnTriggerEnter once, OnTriggerStay while they
		/// overlap and OnTriggerExit when they part; a pair whose object went inactive is dropped without a message.
		/// </summary>
		static void Triggers()
		{
			// Any two enabled box colliders on active objects can fire trigger messages here. In
			// Unity, one collider of the pair must be a trigger and one must have a Rigidbody.
			List<BoxCollider> live = new List<BoxCollider>();
			foreach (BoxCollider box in colliders)
			{
				if (!box.destroyed && box.enabled && box.gameObject.activeInHierarchy) live.Add(box);
			}
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					if (Overlap(live[i], live[j])) now.Add((live[i], live[j]));
				}
			}
			foreach ((BoxCollider a, BoxCollider b) in now)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) a.gameObject.SendMessage(message, b);
				if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) b.gameObject.SendMessage(message, a);
			}
			foreach ((BoxCollider a, BoxCollider b) in touching)
			{
				if (now.Contains((a, b))) continue;
				if (a.destroyed || b.destroyed || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy) continue;
				a.gameObject.SendMessage("OnTriggerExit", b);
				b.gameObject.SendMessage("OnTriggerExit", a);
			}
			touching = now;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 ca = Centre(a), cb = Centre(b), ha = Half(a), hb = Half(b);
			// Only x and y are compared, so boxes far apart in depth still trigger, unlike with
			// Unity's 3D colliders, which must overlap in z as well.
			return Math.Abs(ca.x - cb.x) <= ha.x + hb.x && Math.Abs(ca.y - cb.y) <= ha.y + hb.y;
		}

		static Vector3 Centre(BoxCollider box)
		{
			return box.transform.TransformPoint(box.center);
		}

		/// <summary>
		/// Extents are taken axis-aligned from size and lossyScale, so a rotated box keeps its
		/// unrotated width and height here, while Unity's BoxCollider turns with its transform.
		/// </summary>
		static Vector3 Half(BoxCollider box)
		{
			Vector3 s = box.transform.lossyScale;
			return new Vector3(Math.Abs(box.size.x * s.x) / 2f, Math.Abs(box.size.y * s.y) / 2f, Math.Abs(box.size.z * s.z) / 2f);
		}
	}
}
