// Stand-in for the Unity engine's player loop: Awake/OnEnable/Start/Update/OnDisable, coroutines,
// trigger overlaps, deferred Destroy, level loading and quitting, called by name as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal bool _done;
	}

	public static class Engine
	{
		internal static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<Component> _live = new List<Component>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<Object> _toDestroy = new List<Object>();
		static readonly List<Component> _pendingAwake = new List<Component>();
		static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();
		static readonly HashSet<(BoxCollider2D, BoxCollider2D)> _overlaps = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		static readonly List<Action> _messages = new List<Action>();
		static int _building;

		/// <summary>Builds the named scene; set by the program that plays the engine's part.</summary>
		public static Action<string> SceneLoader;
		public static string PendingLevel;
		public static bool QuitRequested;

		public static IEnumerable<GameObject> Objects { get { return _objects.ToArray(); } }

		public static void RegisterPrefab(string i_path, Func<GameObject> i_factory)
		{
			_prefabs[i_path] = new GameObject(i_path.Substring(i_path.LastIndexOf('/') + 1), i_factory);
		}
		internal static GameObject GetPrefab(string i_path)
		{
			GameObject go;
			return _prefabs.TryGetValue(i_path, out go) ? go : null;
		}

		/// <summary>While a build scope is open, components wait for their Awake until it closes, as a scene file's objects do.</summary>
		internal static IDisposable Build() { _building++; return new BuildScope(); }
		class BuildScope : IDisposable
		{
			public void Dispose()
			{
				if(--_building > 0) return;
				Component[] pending = _pendingAwake.ToArray();
				_pendingAwake.Clear();
				foreach(Component c in pending)
					if(!c._awoken && c.gameObject.activeInHierarchy) Wake(c);
			}
		}

		internal static void Added(Component i_c)
		{
			_live.Add(i_c);
			if(_building > 0) _pendingAwake.Add(i_c);
			else if(i_c.gameObject.activeInHierarchy) Wake(i_c);
		}

		static void Wake(Component i_c)
		{
			if(i_c._destroyed) return;
			i_c._awoken = true;
			Call(i_c, "Awake");
			if(!(i_c is Behaviour b) || b.enabled) { i_c._onEnableCalled = true; Call(i_c, "OnEnable"); }
		}

		internal static void ActivationChanged(GameObject i_go, bool i_active)
		{
			if(_building > 0 && i_active) return;
			foreach(Component c in i_go._components.ToArray())
			{
				if(i_active && !c._awoken) Wake(c);
				else if(c is Behaviour b && b.enabled && c._awoken) EnableChanged(b, i_active);
			}
			foreach(Transform child in i_go.transform._children.ToArray())
				if(child.gameObject._active) ActivationChanged(child.gameObject, i_active);
		}

		internal static void EnableChanged(Behaviour i_b, bool i_enabled)
		{
			if(i_b._onEnableCalled == i_enabled) return;
			i_b._onEnableCalled = i_enabled;
			Call(i_b, i_enabled ? "OnEnable" : "OnDisable");
		}

		internal static void Destroy(Object i_obj)
		{
			if(i_obj != null && !_toDestroy.Contains(i_obj)) _toDestroy.Add(i_obj);
		}

		/// <summary>
		/// Unlike Unity, no OnDestroy message is sent here; a behaviour that is still enabled only
		/// gets OnDisable.
		/// </summary>
		static void DestroyNow(Object i_obj)
		{
			if(i_obj._destroyed) return;
			GameObject go = i_obj as GameObject;
			if(go == null)
			{
				Component c = i_obj as Component;
				if(c == null) { i_obj._destroyed = true; return; }
				if(c is Behaviour b && b._onEnableCalled) EnableChanged(b, false);
				c._destroyed = true;
				c.gameObject._components.Remove(c);
				_live.Remove(c);
				return;
			}
			foreach(Transform child in go.transform._children.ToArray()) DestroyNow(child.gameObject);
			if(go.activeInHierarchy) ActivationChanged(go, false);
			foreach(Component c in go._components) { c._destroyed = true; _live.Remove(c); }
			go._destroyed = true;
			if(go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
			_objects.Remove(go);
		}

		static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
		static MethodInfo FindMethod(Type i_type, string i_name, int i_args)
		{
			var key = (i_type, i_name, i_args);
			MethodInfo found;
			if(_methods.TryGetValue(key, out found)) return found;
			for(Type t = i_type; t != null && found == null; t = t.BaseType)
				foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(m.Name == i_name && m.GetParameters().Length == i_args) { found = m; break; }
			return _methods[key] = found;
		}

		/// <summary>Calls a method by name, public or not, as Unity does; exceptions are logged and the frame goes on.</summary>
		internal static object Call(Component i_c, string i_name, params object[] i_args)
		{
			MethodInfo m = FindMethod(i_c.GetType(), i_name, i_args.Length);
			if(m == null) return null;
			try { return m.Invoke(i_c, i_args); }
			catch(TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return null;
		}

		internal static bool Invoke(Component i_c, string i_name, object[] i_args)
		{
			MethodInfo m = FindMethod(i_c.GetType(), i_name, i_args.Length);
			if(m == null && i_args.Length == 1) { m = FindMethod(i_c.GetType(), i_name, 0); i_args = new object[0]; }
			if(m == null) return false;
			try { m.Invoke(i_c, i_args); }
			catch(TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour i_owner, IEnumerator i_routine)
		{
			Coroutine co = new Coroutine { _owner = i_owner, _routine = i_routine };
			if(Step(co)) _coroutines.Add(co);
			return co;
		}

		// Runs the routine to its next yield; false once it has ended.
		static bool Step(Coroutine i_co)
		{
			try
			{
				if(i_co._routine.MoveNext()) return true;
			}
			catch(Exception ex) { Debug.LogException(ex); }
			i_co._done = true;
			return false;
		}

		static bool Ready(Coroutine i_co, bool i_endOfFrame)
		{
			object y = i_co._routine.Current;
			if(y is WaitForEndOfFrame) return i_endOfFrame;
			if(i_endOfFrame) return false;
			if(y is WaitForSeconds w) return Time.time >= w._until;
			if(y is WWW www) { www.Wait(); return www.isDone; }
			// Any other value resumes on the next frame; this includes a yielded Coroutine, which
			// Unity would instead wait on until that coroutine ends.
			return true;
		}

		static void RunCoroutines(bool i_endOfFrame)
		{
			foreach(Coroutine co in _coroutines.ToArray())
			{
				if(co._done) continue;
				if(!co._owner || !co._owner.gameObject.activeInHierarchy) { co._done = true; continue; }
				if(Ready(co, i_endOfFrame)) Step(co);
			}
			_coroutines.RemoveAll(c => c._done);
		}

		/// <summary>Queues a call for the start of the next frame, as a native plugin's UnitySendMessage arrives.</summary>
		public static void Post(Action i_message) { lock(_messages) _messages.Add(i_message); }

		static bool Runs(Component i_c)
		{
			return !i_c._destroyed && i_c._awoken && (!(i_c is Behaviour b) || b.enabled) && i_c.gameObject.activeInHierarchy;
		}

		/// <summary>Runs one frame of the player loop.</summary>
		public static void Frame()
		{
			Action[] messages;
			lock(_messages) { messages = _messages.ToArray(); _messages.Clear(); }
			foreach(Action a in messages)
			{
				try { a(); } catch(Exception ex) { Debug.LogException(ex); }
			}

			Physics();

			Component[] live = _live.ToArray();
			foreach(Component c in live)
				if(!c._started && Runs(c)) { c._started = true; Call(c, "Start"); }
			foreach(Component c in live)
			{
				if(!c._started || !Runs(c)) continue;
				if(c is MonoBehaviour) Call(c, "Update");
				else c.Tick();
			}

			RunCoroutines(false);
			RunCoroutines(true);

			Object[] dead = _toDestroy.ToArray();
			_toDestroy.Clear();
			foreach(Object o in dead) DestroyNow(o);

			Time.time += Time.deltaTime;
			Input.EndFrame();

			if(PendingLevel != null)
			{
				string level = PendingLevel;
				PendingLevel = null;
				foreach(GameObject go in _objects.ToArray())
					if(go.transform._parent == null && !go._keep) DestroyNow(go);
				using(Build()) SceneLoader?.Invoke(level);
			}
		}

		/// <summary>
		/// Runs once a frame from the boxes' current rectangles, which ignore rotation; Unity steps
		/// its physics at a fixed rate and turns a box with its transform.
		/// </summary>
		static void Physics()
		{
			List<BoxCollider2D> boxes = new List<BoxCollider2D>();
			foreach(Component c in _live)
				if(c is BoxCollider2D b && Runs(b)) boxes.Add(b);
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for(int i = 0; i < boxes.Count; i++)
				for(int j = i + 1; j < boxes.Count; j++)
				{
					// Only OnTriggerEnter2D is sent, unlike Unity, which also sends
					// OnTriggerStay2D while an overlap lasts and OnTriggerExit2D when it ends, and
					// needs a trigger collider and a Rigidbody2D on one side; here any two
					// overlapping boxes on different objects count.
					if(boxes[i].gameObject == boxes[j].gameObject || !boxes[i].WorldRect().Overlaps(boxes[j].WorldRect())) continue;
					var pair = (boxes[i], boxes[j]);
					now.Add(pair);
					if(_overlaps.Contains(pair)) continue;
					foreach(Component c in boxes[i].gameObject._components.ToArray())
						if(c is MonoBehaviour && Runs(c)) Call(c, "OnTriggerEnter2D", boxes[j]);
					foreach(Component c in boxes[j].gameObject._components.ToArray())
						if(c is MonoBehaviour && Runs(c)) Call(c, "OnTriggerEnter2D", boxes[i]);
				}
			_overlaps.Clear();
			_overlaps.UnionWith(now);
		}
	}
}
