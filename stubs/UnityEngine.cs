// Stand-in for the Unity engine (namespace UnityEngine): not Unity, a plain console engine that
// runs the game's scripts the way Unity does (objects, components, messages, coroutines, scenes,
// frames) and draws nothing. Members that Unity does not have are marked "stand-in's own".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;

		public string name { get; set; }

		static bool IsNull(Object o) => (object)o == null || o.destroyed;

		public static bool operator ==(Object a, Object b) => IsNull(a) && IsNull(b) || (object)a == (object)b && !IsNull(a);

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !IsNull(o);

		public override bool Equals(object other) => ReferenceEquals(this, other);

		public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

		public static T Instantiate<T>(T original) where T : Object => World.Instantiate(original);

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) World.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).dontDestroy = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true, inScene, dontDestroy;

		public GameObject(string name)
		{
			this.name = name;
			// Each new object gets its own x (1, 2, 3 and so on), where Unity places new objects
			// at the origin; Tap and Physics2D.Raycast find an object by this point.
			components.Add(new Transform { go = this, position = new Vector3(++World.lastPoint, 0, 0) });
			inScene = true;
			World.roots.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfValue;
		public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool InScene => transform.parent == null ? inScene : transform.parent.gameObject.InScene;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			if (type.Namespace == "UnityEngine.UI" && !(transform is RectTransform)) transform.BecomeRect();
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				World.behaviours.Add(mb);
				if (World.suppress > 0) World.born.Add(mb);
				else if (InScene && activeInHierarchy) World.Wake(mb);
			}
			return c;
		}

		public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>()
		{
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in transform.children)
				if (child.gameObject.activeSelf && (found = child.gameObject.GetComponentInChildren<T>()) != null) return found;
			return default(T);
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelfValue = value;
			if (!InScene || World.suppress > 0) return;
			if (!was && activeInHierarchy) World.Activate(this);
			else if (was && !activeInHierarchy) World.Deactivate(this);
		}

		public static GameObject Find(string name) => World.Active().FirstOrDefault(g => g.name == name);
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public AudioSource audio => GetComponent<AudioSource>();

		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain flag: turning it off sends no OnDisable and turning it on no OnEnable, unlike
		/// Unity; the frame loop only skips Start and Update for a disabled script.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentValue;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		/// <summary>The stand-in lays nothing out: each object stands at a point of its own.</summary>
		[field: NonSerialized] public Vector3 position { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Transform parent { get => parentValue; set => SetParent(value); }
		public IEnumerator GetEnumerator() => children.GetEnumerator();

		public void SetParent(Transform newParent)
		{
			if (parentValue != null) parentValue.children.Remove(this);
			else World.roots.Remove(go);
			parentValue = newParent;
			if (newParent != null) newParent.children.Add(this);
			else { go.inScene = true; World.roots.Add(go); }
		}

		/// <summary>Unity turns the Transform of an object that gets a UI component into a RectTransform.</summary>
		internal void BecomeRect()
		{
			RectTransform rect = new RectTransform { go = go, parentValue = parentValue, children = children, position = position, localScale = localScale };
			go.components[0] = rect;
			if (parentValue != null) parentValue.children[parentValue.children.IndexOf(this)] = rect;
			foreach (Transform child in children) child.parentValue = rect;
		}
	}

	public class RectTransform : Transform { }

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, enabledCalled, started;

		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName) =>
			World.StartCoroutine(this, (IEnumerator)World.FindMethod(GetType(), methodName).Invoke(this, null), methodName);

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in World.coroutines.Where(c => c.owner == (object)this && c.method == methodName)) c.done = true;
		}

		public void StopAllCoroutines() => World.StopCoroutines(this);

		public void Invoke(string methodName, float time) => World.invokes.Add((this, methodName, Time.time + time));

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal float until;
		internal int frame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Resumes once the frame is drawn, where the screen can be read.</summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress => isDone ? 1f : 0f;
	}

	/// <summary>The stand-in's own: what the host (the player, or a test) calls to run the engine.</summary>
	public static class Engine
	{
		/// <summary>A fresh start of the app: every object gone and the static fields of the engine,
		/// its plug-ins and the given game assemblies back at their initial values, as a new process has them.</summary>
		public static void Reset(params Assembly[] game)
		{
			foreach (Type t in game.Prepend(typeof(Engine).Assembly).Distinct().SelectMany(a => a.GetTypes()))
			{
				if (t.ContainsGenericParameters || t.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				if (t.TypeInitializer == null) continue;
				DynamicMethod rerun = new DynamicMethod("Init", null, Type.EmptyTypes, t.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, t.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}

		public static bool QuitRequested { get; internal set; }

		/// <summary>The root objects of the loaded scenes, in creation order.</summary>
		public static IReadOnlyList<GameObject> Roots => World.roots;

		/// <summary>Takes an object out of every scene: it is never found, updated or unloaded.</summary>
		public static void MakePrefab(GameObject go)
		{
			World.roots.Remove(go);
			go.inScene = false;
		}

		public static void Frame() => World.Frame();

		/// <summary>One frame with the mouse released over the target; its Button, if interactable, is clicked.</summary>
		public static void Tap(GameObject target)
		{
			Input.mousePosition = target.transform.position;
			Input.mouseUp = true;
			UI.Button button = target.GetComponent<UI.Button>();
			if (button != null && button.enabled && button.interactable) World.click = button;
			World.Frame();
		}

		public static void Key(KeyCode key)
		{
			Input.keyDown = key;
			World.Frame();
		}
	}

	internal static class World
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> born = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<(string name, bool additive, AsyncOperation op)> loads = new List<(string, bool, AsyncOperation)>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		internal static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int suppress, frameCount, lastPoint;
		internal static UI.Button click;
		internal static bool drawingFrame;

		internal static IEnumerable<GameObject> Active() => roots.Where(r => r.activeSelf).SelectMany(r => Tree(r, true));

		static IEnumerable<GameObject> Tree(GameObject root, bool activeOnly = false) =>
			new[] { root }.Concat(root.transform.children.ToList().Where(c => !activeOnly || c.gameObject.activeSelf).SelectMany(c => Tree(c.gameObject, activeOnly)));

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			return methods[(type, name)] = m;
		}

		/// <summary>Calls a message as Unity does: a script's exception is logged and the frame goes on.</summary>
		internal static void Send(MonoBehaviour mb, string message)
		{
			MethodInfo m = FindMethod(mb.GetType(), message);
			if (m != null) Guard(() => m.Invoke(mb, null));
		}

		internal static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				Console.Error.WriteLine((e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).ToString());
			}
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.enabledCalled = true; Send(mb, "OnEnable"); }
		}

		internal static void Activate(GameObject go)
		{
			foreach (GameObject g in Tree(go, true))
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (GameObject g in Tree(go, true))
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					StopCoroutines(mb);
					if (mb.enabledCalled) { mb.enabledCalled = false; Send(mb, "OnDisable"); }
				}
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in coroutines.Where(c => c.owner == (object)mb)) c.done = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + owner.gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more = false;
			Guard(() => more = c.routine.MoveNext());
			if (!more) { c.done = true; return; }
			c.frame = frameCount;
			c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
		}

		static bool Ready(Coroutine c)
		{
			switch (c.routine.Current)
			{
				// Seconds here are game time from the frame count, not real time as in Unity, so a
				// 0.5 s wait resumes 15 frames later; the small tolerance absorbs float rounding.
				case WaitForSeconds _: return Time.time >= c.until - 0.0001f;
				case AsyncOperation op: return op.isDone;
				case WaitForEndOfFrame _: return drawingFrame;
				default: return frameCount > c.frame;
			}
		}

		internal static AsyncOperation QueueLoad(string name, bool additive)
		{
			AsyncOperation op = new AsyncOperation();
			loads.Add((name, additive, op));
			return op;
		}

		/// <summary>
		/// Each frame runs queued scene loads, Start, one queued click, Update, coroutines, due
		/// Invoke calls, WaitForEndOfFrame coroutines and then destruction; FixedUpdate, LateUpdate
		/// and OnGUI are never sent, unlike Unity.
		/// </summary>
		internal static void Frame()
		{
			frameCount++;
			foreach (var load in loads.ToList())
			{
				loads.Remove(load);
				if (!scenes.TryGetValue(load.name, out Action build))
				{
					Console.Error.WriteLine("Scene '" + load.name + "' couldn't be loaded because it has not been added to the build settings");
					continue;
				}
				if (!load.additive)
					foreach (GameObject root in roots.Where(r => !r.dontDestroy).ToList()) DestroyNow(root);
				suppress++;
				born.Clear();
				build();
				suppress--;
				foreach (MonoBehaviour mb in born.ToList())
					if (!mb.destroyed && mb.gameObject.InScene && mb.gameObject.activeInHierarchy) Wake(mb);
				load.op.isDone = true;
			}
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (Live(mb) && !mb.started) { mb.started = true; Send(mb, "Start"); }
			if (click != null)
			{
				UI.Button button = click;
				click = null;
				button.onClick.Invoke();
			}
			foreach (MonoBehaviour mb in behaviours.ToList())
				if (Live(mb) && mb.started) Send(mb, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && Ready(c)) Step(c);
			foreach (var call in invokes.Where(i => Time.time >= i.at - 0.0001f).ToList())
			{
				invokes.Remove(call);
				if (!call.owner.destroyed) Send(call.owner, call.method);
			}
			drawingFrame = true;
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.routine.Current is WaitForEndOfFrame) Step(c);
			drawingFrame = false;
			coroutines.RemoveAll(c => c.done);
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			Input.mouseUp = false;
			Input.keyDown = KeyCode.None;
		}

		static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy && mb.gameObject.InScene;

		/// <summary>
		/// No OnDestroy message is sent to destroyed scripts, unlike Unity.
		/// </summary>
		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			o.destroyed = !(o is GameObject);
			if (o is Component comp) comp.gameObject.components.Remove(comp);
			if (o is MonoBehaviour gone) { behaviours.Remove(gone); StopCoroutines(gone); }
			if (!(o is GameObject go)) return;
			if (go.InScene && go.activeInHierarchy) Deactivate(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			else roots.Remove(go);
			foreach (GameObject g in Tree(go))
			{
				g.destroyed = true;
				foreach (Component c in g.components)
				{
					c.destroyed = true;
					if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopCoroutines(mb); }
				}
			}
		}

		internal static T Instantiate<T>(T original) where T : Object
		{
			GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			suppress++;
			GameObject copy = CloneTree(src, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component c) CopyFields(c, pair.Value, map);
			suppress--;
			copy.name = src.name + "(Clone)";
			if (copy.activeInHierarchy) Activate(copy);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name) { activeSelfValue = src.activeSelfValue };
			map[src] = go;
			foreach (Component c in src.components.Skip(1)) map[c] = go.AddComponent(c.GetType());
			map[src.transform] = go.transform;
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, map).transform.SetParent(go.transform);
			return go;
		}

		/// <summary>Copies what Unity serializes: a script's public fields, an engine component's state.</summary>
		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case Events.UnityEvent e: return e.Copy(target => map.TryGetValue(target, out Object mapped) ? mapped : target);
				case Dictionary<string, bool> d: return new Dictionary<string, bool>(d);
				case Array a when typeof(Object).IsAssignableFrom(a.GetType().GetElementType()):
					Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
					return copy;
				// Lists and arrays of non-Object elements end up shared between original and copy,
				// whereas Unity gives the copy its own serialized list or array.
				default: return value;
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>The stand-in's own: scenes are code that the host registers by name.</summary>
		public static void RegisterScene(string name, Action build) => World.scenes[name] = build;
	}
}
