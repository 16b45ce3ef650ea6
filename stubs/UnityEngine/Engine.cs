// Stand-in for Unity's engine: the player loop (messages in Unity's order, coroutines, timers, scene loading, cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public float due; public MonoBehaviour owner; public string method; public Action action; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Coroutine> routines = new List<Coroutine>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static int building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		internal static string loadedScene = "";
		static string pendingScene;
		static bool pendingAdditive;
		static AsyncOperation pendingOperation;
		static float fixedAccumulator;

		/// <summary>Registers a scene builder under its name, in build order.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; if (!sceneOrder.Contains(name)) sceneOrder.Add(name); }
		/// <summary>Registers an object for Resources.Load; a GameObject leaves the scene and becomes a prefab.</summary>
		public static void RegisterPrefab(string path, Object prefab)
		{
			GameObject go = prefab as GameObject;
			if (go != null) { go.isPrefab = true; roots.Remove(go); }
			prefabs[path] = prefab;
		}
		/// <summary>Runs a builder as a scene load does: Awake and OnEnable wait until all of it is built.</summary>
		public static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) FlushAwake();
		}
		public static IEnumerable<GameObject> SceneRoots() { return roots.Where(g => !g.destroyed).ToList(); }
		/// <summary>The active objects of the scene, in hierarchy order.</summary>
		public static List<GameObject> ActiveObjects()
		{
			List<GameObject> found = new List<GameObject>();
			Stack<Transform> todo = new Stack<Transform>();
			for (int i = roots.Count - 1; i >= 0; i--) todo.Push(roots[i].transform);
			while (todo.Count > 0)
			{
				Transform t = todo.Pop();
				GameObject g = t.gameObject;
				if (g.destroyed || !g.activeSelfValue) continue;
				found.Add(g);
				for (int i = t.children.Count - 1; i >= 0; i--) todo.Push(t.children[i]);
			}
			return found;
		}
		/// <summary>The program ends: the live behaviours get OnApplicationQuit, then the prefs are written.</summary>
		public static void Quit()
		{
			Each(Live(), "OnApplicationQuit");
			PlayerPrefs.Save();
		}
		static bool InScene(GameObject go) { return roots.Contains(go.transform.root.gameObject); }

		public static void LoadScene(string name, bool additive)
		{
			if (!scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
			if (!additive)
			{
				foreach (GameObject g in SceneRoots().Where(g => !g.keepOnLoad)) DestroyNow(g);
				pendingDestroy.Clear();
				loadedScene = name;
			}
			Build(scenes[name]);
		}
		internal static void RequestScene(string name, bool additive, AsyncOperation op)
		{
			pendingScene = name; pendingAdditive = additive; pendingOperation = op;
		}

		static void FlushAwake()
		{
			while (pendingAwake.Count > 0)
			{
				List<Component> list = pendingAwake.ToList();
				pendingAwake.Clear();
				foreach (MonoBehaviour b in list.OfType<MonoBehaviour>())
					if (!b.destroyed && InScene(b.gameObject) && b.gameObject.activeInHierarchy && !b.awoken) Wake(b);
			}
		}
		static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake", null);
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}
		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			if (building > 0) pendingAwake.Add(b);
			else if (InScene(b.gameObject) && b.gameObject.activeInHierarchy) Wake(b);
		}
		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Transform t in go.transform.Walk().ToList())
			{
				if (t != go.transform && !t.gameObject.activeSelf) continue;
				if (nowActive && !t.gameObject.activeInHierarchy) continue;
				// An audio source plays when its object becomes active (playOnAwake) and stops when it goes inactive.
				foreach (AudioSource a in t.gameObject.components.OfType<AudioSource>())
					if (!nowActive) a.Stop();
					else if (a.enabled && a.playOnAwake && InScene(go)) a.Play();
				foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
				{
					if (b.destroyed) continue;
					if (nowActive)
					{
						if (!InScene(go)) continue;
						if (!b.awoken) { if (building > 0) pendingAwake.Add(b); else Wake(b); }
						else if (b.enabled) Call(b, "OnEnable", null);
					}
					else if (b.awoken)
					{
						if (b.enabled) Call(b, "OnDisable", null);
						b.StopAllCoroutines();
					}
				}
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				bool active = go.activeInHierarchy;
				foreach (Transform t in go.transform.Walk().Reverse().ToList())
					foreach (Component c in t.gameObject.components.ToList()) Kill(c, active && t.gameObject.activeInHierarchy);
				foreach (Transform t in go.transform.Walk().ToList()) t.gameObject.destroyed = true;
				Transform p = go.transform.parent;
				if (p != null) p.children.Remove(go.transform);
				roots.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				Kill(comp, comp.gameObject.activeInHierarchy);
				comp.gameObject.components.Remove(comp);
				return;
			}
			obj.destroyed = true;
		}
		static void Kill(Component c, bool active)
		{
			if (c.destroyed) return;
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (active && b.enabled) Call(b, "OnDisable", null);
				Call(b, "OnDestroy", null);
				b.StopAllCoroutines();
				timers.RemoveAll(t => t.owner == b);
			}
			c.destroyed = true;
		}

		// ---- cloning -------------------------------------------------------------------
		static readonly HashSet<string> internalFields = new HashSet<string> { "_name", "destroyed", "id", "components", "isPrefab", "keepOnLoad", "awoken", "started", "coroutines", "_parent", "children" };

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				// Anything that is neither a GameObject nor a component is copied shallowly with
				// MemberwiseClone, so its reference-type fields stay shared with the original;
				// Unity's Instantiate copies the object's serialized data instead.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject result = null;
			Build(() =>
			{
				result = CloneTree(source, null, map);
				result.name = source.name + "(Clone)";
				foreach (KeyValuePair<object, object> pair in map.ToList())
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				if (position.HasValue) result.transform.position = position.Value;
				if (rotation.HasValue) result.transform.rotation = rotation.Value;
			});
			return original is Component ? (Object)map[original] : result;
		}
		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag; go.layer = source.layer; go.activeSelfValue = source.activeSelfValue;
			if (parent != null) go.transform.SetParent(parent, false);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(copy);
				map[c] = copy;
				Added(copy);
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			// Every instance field is copied, private and non-serialized ones included, except the
			// listed engine fields and the gameObject backing field; Unity's Instantiate copies
			// only serialized fields and leaves the rest at their defaults.
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.DeclaringType.Assembly == typeof(Object).Assembly && internalFields.Contains(f.Name)) continue;
					if (f.Name == "<gameObject>k__BackingField") continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
				}
		}
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || depth > 8) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object || v is string || v.GetType().IsValueType || v is Delegate) return v;
			Array array = v as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null && v.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
				return copy;
			}
			if (v.GetType().IsSerializable && v.GetType().IsClass && v.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = Activator.CreateInstance(v.GetType());
				CopyFields(v, copy, map);
				return copy;
			}
			return v;
		}

		// ---- messages and coroutines ----------------------------------------------------
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static MethodInfo Method(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[key] = m;
		}
		internal static bool Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				IEnumerator routine = m.Invoke(b, ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) }) as IEnumerator;
				if (routine != null && !b.destroyed) StartRoutine(b, routine, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}
		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			return null;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { routine = routine, owner = owner, methodName = name };
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.done = true;
				return c;
			}
			owner.coroutines.Add(c);
			routines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || c.owner.destroyed)
			{
				Finish(c);
				// a coroutine that yielded this one goes on in the same frame, as in Unity
				if (!more) foreach (Coroutine parent in routines.Where(r => r.waitingFor == c && !r.done && !r.owner.destroyed).ToList()) Step(parent);
				return;
			}
			object w = c.routine.Current;
			WaitForSeconds s = w as WaitForSeconds;
			if (s != null) w = new WaitUntilTime { due = Time.time + s.seconds };
			else if (w == null || w is int || w is float || !(w is YieldInstruction)) w = new WaitFrame { frame = Time.frameCount };
			c.waitingFor = w;
		}
		static void Finish(Coroutine c)
		{
			c.done = true;
			routines.Remove(c);
			c.owner.coroutines.Remove(c);
		}
		class WaitUntilTime : YieldInstruction { public float due; }
		class WaitFrame : YieldInstruction { public int frame; }

		enum Phase { Fixed, Update, EndOfFrame }
		static void Resume(Phase phase)
		{
			foreach (Coroutine c in routines.ToList())
			{
				if (c.done) { Finish(c); continue; }
				if (c.owner.destroyed) { Finish(c); continue; }
				object w = c.waitingFor;
				bool ready;
				if (w is WaitForFixedUpdate) ready = phase == Phase.Fixed;
				else if (w is WaitForEndOfFrame) ready = phase == Phase.EndOfFrame;
				else if (phase != Phase.Update) ready = false;
				else if (w is WaitFrame) ready = Time.frameCount > ((WaitFrame)w).frame;
				else if (w is WaitUntilTime) ready = Time.time >= ((WaitUntilTime)w).due;
				else if (w is Coroutine) ready = ((Coroutine)w).done;
				else if (w is AsyncOperation) ready = ((AsyncOperation)w).isDone;
				else ready = true;
				if (ready) Step(c);
			}
		}

		static List<MonoBehaviour> Live()
		{
			return ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>())
				.Where(b => b.enabled && b.awoken && !b.destroyed).ToList();
		}
		static void Each(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour b in list)
				if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, message, null);
		}

		/// <summary>One frame of the player loop, at 60 frames a second of game time.</summary>
		public static void Frame()
		{
			if (pendingScene != null)
			{
				string name = pendingScene; AsyncOperation op = pendingOperation;
				pendingScene = null; pendingOperation = null;
				LoadScene(name, pendingAdditive);
				// A requested load finishes at the start of the next Frame call and never reads
				// allowSceneActivation, whereas Unity holds an asynchronous load at progress 0.9
				// while that flag is false.
				if (op != null) op.isDone = true;
			}
			Time.Advance();
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start", null);
			}
			fixedAccumulator += Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Each(Live(), "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				Resume(Phase.Fixed);
			}
			Each(Live(), "Update");
			foreach (Timer t in timers.Where(t => t.due <= Time.time).ToList())
			{
				timers.Remove(t);
				if (t.owner == null || !t.owner.destroyed) t.action();
			}
			Resume(Phase.Update);
			Each(Live(), "LateUpdate");
			Resume(Phase.EndOfFrame);
			while (pendingDestroy.Count > 0)
			{
				List<Object> list = pendingDestroy.ToList();
				pendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
			Input.EndFrame();
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress jumps straight from 0 to 1 here, while Unity reports values in between as a
		/// load advances.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation = true;
	}
}
