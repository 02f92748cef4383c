// Stand-in for the Unity engine: the player loop. The host (example/) registers the scenes, feeds
// input and runs frames; this class plays the engine's part between them: the life cycle of the
// scripts, messages, coroutines, invokes, animation, GUI passes, Destroy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame advances exactly this many seconds, times Time.timeScale, so the same
		/// commands always give the same run. Unity's frame time varies instead. The fixed step
		/// uses the same 0.02 seconds.
		/// </summary>
		public const float FrameTime = 0.02f;
		// Where the printed lines go (`sound ...`, `scene ...`, `error ...`).
		public static Action<string> Output = Console.WriteLine;
		public static void Print(string line) { Output(line); }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loading, inFixed;
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly Dictionary<int, Tuple<string, Action>> scenes = new Dictionary<int, Tuple<string, Action>>();
		static int pendingLevel = -1;
		static float fixedAccumulator;
		internal static float realTime;

		class InvokeEntry { public MonoBehaviour owner; public string method; public float time, rate; }

		// ---- host side ----
		public static void RegisterScene(int index, string name, Action build) { scenes[index] = Tuple.Create(name, build); }
		public static int SceneCount { get { return scenes.Count == 0 ? 0 : scenes.Keys.Max() + 1; } }
		public static int SceneIndex(string name)
		{
			foreach (var s in scenes) if (s.Value.Item1 == name) return s.Key;
			return -1;
		}

		// Clears everything, then loads the first scene at once.
		public static void Boot(int level)
		{
			foreach (GameObject g in objects.ToList()) g.keep = false;
			Unload();
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
			Time.timeScale = 1; Time.time = 0; realTime = 0; fixedAccumulator = 0;
			Input.Reset();
			GUI.Reset();
			pendingLevel = level;
			LoadPending();
		}

		// Takes an object built by the host out of the scene: a prefab for Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject g in Tree(go)) { objects.Remove(g); g.isPrefab = true; }
			return go;
		}

		public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && g.active).ToList(); }

		// ---- object life ----
		internal static void Register(GameObject go) { objects.Add(go); }

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToList())
				foreach (GameObject g in Tree(c.gameObject)) yield return g;
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			throw new ArgumentException("no component type " + name);
		}

		internal static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
		{
			var pairs = new List<Tuple<Component, Component>>();
			GameObject copy = CloneShell(src, null, map, pairs);
			foreach (var p in pairs) CopyFields(p.Item1, p.Item2, map);
			return copy;
		}

		static GameObject CloneShell(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Tuple<Component, Component>> pairs)
		{
			GameObject g = new GameObject(src.name, true) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
			map[src] = g;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				g.Attach(n);
				map[c] = n;
				pairs.Add(Tuple.Create(c, n));
			}
			objects.Add(g);
			g.transform.parentField = parent;
			if (parent != null) parent.children.Add(g.transform);
			foreach (Transform child in src.transform.children)
				if (!child.destroyed) CloneShell(child.gameObject, g.transform, map, pairs);
			return g;
		}

		// Scripts keep what Unity serializes (public or [SerializeField] fields); engine components
		// keep all their state. References into the copied tree point at the copy.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					if (script && !f.IsPublic) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is GUIStyle) return new GUIStyle((GUIStyle)v);
			if (v is Material) return new Material((Material)v);
			// Only arrays of Object get their own copy here, with references remapped. Other
			// arrays and lists stay the same instance as the source's, whereas Unity gives the
			// copy its own serialized arrays and lists.
			if (v is Object[])
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			return v;
		}

		// Awake for every script of a new tree, at once (Instantiate, or a scene just built).
		internal static void Awaken(GameObject root)
		{
			foreach (GameObject g in Tree(root).ToList()) AwakenObject(g);
		}
		internal static void AwakenTree(GameObject root) { if (!root.isPrefab && !loading) Awaken(root); }
		static void AwakenObject(GameObject g)
		{
			if (!g.active || g.destroyed) return;
			foreach (Component c in g.components.ToList()) Awake(c);
		}
		internal static void Awake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken) return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed || destroyQueue.Contains(obj)) return;
			destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (GameObject g in Tree(go).ToList())
				{
					foreach (Component c in g.components.ToList())
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
			}
			else
			{
				Component c = (Component)obj;
				// Destroying a Transform here destroys its whole object, whereas Unity refuses to
				// destroy a Transform and logs an error.
				if (c is Transform) { DestroyNow(c.gameObject); return; }
				if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) Call((MonoBehaviour)c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		// ---- calls into scripts ----
		static readonly Dictionary<Tuple<Type, string>, MethodInfo[]> methodCache = new Dictionary<Tuple<Type, string>, MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			var key = Tuple.Create(type, name);
			MethodInfo[] found;
			if (!methodCache.TryGetValue(key, out found))
			{
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
				methodCache[key] = found = list.ToArray();
			}
			return found;
		}

		internal static bool Has(MonoBehaviour mb, string name) { return Methods(mb.GetType(), name).Any(m => m.GetParameters().Length == 0); }

		// Calls a parameterless method of the script, if it has one; an IEnumerator runs as a coroutine.
		internal static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m != null) Invoke(mb, m, new object[0]);
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object r = m.Invoke(mb, args);
				if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { Error(e.InnerException); }
		}

		internal static void Error(Exception e)
		{
			MethodBase where = new System.Diagnostics.StackTrace(e).GetFrame(0)?.GetMethod();
			Print("error " + e.GetType().Name + ": " + e.Message + (where == null ? "" : " at " + where.DeclaringType?.Name + "." + where.Name));
		}

		internal static void Send(GameObject go, string name, bool withValue, object value)
		{
			bool received = false;
			foreach (Component c in go.components.ToList())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				foreach (MethodInfo m in Methods(mb.GetType(), name))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length > 1) continue;
					if (ps.Length == 1 && !withValue)
					{
						Print("error SendMessage " + name + ": " + mb.GetType().Name + "." + name + " takes 1 parameter, called with none");
						received = true;
						continue;
					}
					if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value))
					{
						Print("error SendMessage " + name + ": " + mb.GetType().Name + "." + name + " takes " + ps[0].ParameterType.Name + ", called with " + value.GetType().Name);
						received = true;
						continue;
					}
					received = true;
					Invoke(mb, m, ps.Length == 0 ? new object[0] : new[] { value });
				}
			}
			if (!received) Print("error SendMessage " + name + " has no receiver");
		}

		// Engine messages (collisions, triggers, mouse): sent to whoever has the method, silently.
		internal static void Notify(GameObject go, string name, object value)
		{
			foreach (Component c in go.components.ToList())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				// Disabled scripts get none of these messages here, whereas Unity also sends
				// collision and trigger messages to disabled scripts.
				if (mb == null || mb.destroyed || !mb.enabled || !mb.awoken) continue;
				foreach (MethodInfo m in Methods(mb.GetType(), name))
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0) Invoke(mb, m, new object[0]);
					else if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) Invoke(mb, m, new[] { value });
				}
			}
		}

		// ---- coroutines and invokes ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine, owner = owner };
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext()) { co.done = true; return; }
			}
			catch (Exception e) { co.done = true; Error(e); return; }
			object y = co.routine.Current;
			co.waitingFor = y;
			if (y is WaitForSeconds) co.wakeTime = Time.time + ((WaitForSeconds)y).seconds;
		}

		static bool Ready(Coroutine co)
		{
			object y = co.waitingFor;
			if (y is WaitForSeconds) return Time.time >= co.wakeTime - 1e-5f;
			if (y is Coroutine) return ((Coroutine)y).done;
			if (y is WWW) return ((WWW)y).isDone;
			return true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, rate = rate });
		}

		// ---- the frame ----
		static IEnumerable<MonoBehaviour> Scripts()
		{
			return objects.Where(g => !g.destroyed && g.active).SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(m => m.enabled && !m.destroyed && m.awoken).ToList();
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour mb in Scripts())
				if (!mb.destroyed && mb.started) Call(mb, method);
		}

		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			realTime += FrameTime;

			for (int pass = 0; pass < 10; pass++)
			{
				var news = Scripts().Where(m => !m.started).ToList();
				if (news.Count == 0) break;
				foreach (MonoBehaviour mb in news) { if (mb.destroyed || mb.started) continue; mb.started = true; Call(mb, "Start"); }
			}

			fixedAccumulator += Time.deltaTime;
			while (Time.timeScale > 0 && fixedAccumulator >= FrameTime - 1e-6f)
			{
				fixedAccumulator -= FrameTime;
				inFixed = true;
				Each("FixedUpdate");
				Physics.Step();
				inFixed = false;
			}

			if (Input.GetMouseButtonDown(0)) Physics.MouseDown();
			Each("Update");

			// A coroutine started during Start or Update is already in this list. If it yields
			// null, it is stepped again in the same frame, while Unity would resume it on the next
			// frame.
			foreach (Coroutine co in coroutines.ToList())
			{
				// Only destroying the owner or its object stops a coroutine here; in Unity,
				// deactivating the object stops it too.
				if (co.owner.destroyed || co.owner.gameObject.destroyed) { coroutines.Remove(co); continue; }
				if (!Ready(co)) continue;
				Step(co);
				if (co.done) coroutines.Remove(co);
			}
			foreach (InvokeEntry i in invokes.OrderBy(x => x.time).ToList())
			{
				if (i.owner.destroyed || i.owner.gameObject.destroyed) { invokes.Remove(i); continue; }
				if (Time.time < i.time - 1e-5f) continue;
				if (i.rate < 0) invokes.Remove(i); else i.time += i.rate;
				Call(i.owner, i.method);
			}

			foreach (Animation a in objects.Where(g => !g.destroyed && g.active).SelectMany(g => g.components.OfType<Animation>()).ToList())
				a.Sample();

			GUI.Frame(Scripts().Where(m => m.started && Has(m, "OnGUI")).ToList());

			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			LoadPending();
			Input.EndFrame();
		}

		internal static void LoadLevel(int index)
		{
			if (!scenes.ContainsKey(index)) { Print("error LoadLevel: no scene " + index); return; }
			pendingLevel = index;
		}

		static void Unload()
		{
			foreach (GameObject g in objects.ToList())
				if (!g.destroyed && !g.transform.root.gameObject.keep) DestroyNow(g.transform.root.gameObject);
			coroutines.RemoveAll(c => c.owner.destroyed);
			invokes.RemoveAll(i => i.owner.destroyed);
		}

		static void LoadPending()
		{
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
				destroyQueue.Clear();
				Unload();
				Application.loadedLevel = level;
				Application.loadedLevelName = scenes[level].Item1;
				Print("scene " + level + " " + scenes[level].Item1);
				var kept = new HashSet<GameObject>(objects);
				loading = true;
				try { scenes[level].Item2(); }
				finally { loading = false; }
				foreach (GameObject g in objects.Where(g => !kept.Contains(g)).ToList())
					if (g.transform.parent == null) Awaken(g);
				foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
				destroyQueue.Clear();
			}
		}
	}
}
