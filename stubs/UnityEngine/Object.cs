// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with Unity's rule that a destroyed object equals null.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object i_obj) { return !ReferenceEquals(i_obj, null) && !i_obj._destroyed; }
		public static bool operator ==(Object i_a, Object i_b)
		{
			bool aNull = !i_a, bNull = !i_b;
			if(aNull || bNull) return aNull && bNull;
			return ReferenceEquals(i_a, i_b);
		}
		public static bool operator !=(Object i_a, Object i_b) { return !(i_a == i_b); }
		public override bool Equals(object i_other) { return i_other is Object o ? this == o : (i_other == null && !this); }

		/// <summary>
		/// Anything but a GameObject is only copied field by field, so a copied component still
		/// points at the original's GameObject and is not added to it or to the engine; Unity
		/// instead clones the whole GameObject and returns the matching component.
		/// </summary>
		internal virtual Object CloneObject() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object i_original) { return i_original.CloneObject(); }
		public static T Instantiate<T>(T i_original) where T : Object { return (T)i_original.CloneObject(); }
		public static void Destroy(Object i_obj) { Engine.Destroy(i_obj); }
		public static void DontDestroyOnLoad(Object i_obj)
		{
			GameObject go = i_obj is Component c ? c.gameObject : i_obj as GameObject;
			if(go != null) go.transform.root.gameObject._keep = true;
		}
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _active = true;
		internal bool _keep;
		internal Func<GameObject> _factory;
		public Transform transform { get; private set; }
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string i_name, params Type[] i_components)
		{
			name = i_name;
			bool rect = Array.IndexOf(i_components, typeof(RectTransform)) >= 0;
			transform = rect ? new RectTransform() : new Transform();
			transform.gameObject = this;
			_components.Add(transform);
			Engine._objects.Add(this);
			foreach(Type t in i_components)
				if(t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
		}
		// A prefab: kept out of the scene and made anew by its factory at each Instantiate.
		internal GameObject(string i_name, Func<GameObject> i_factory)
		{
			name = i_name;
			_factory = i_factory;
			transform = new Transform();
			transform.gameObject = this;
		}

		/// <summary>
		/// The copy is rebuilt by the prefab's factory, so changes made to the original after it
		/// was registered do not carry over, unlike Unity, which copies the object as it stands.
		/// </summary>
		internal override Object CloneObject()
		{
			GameObject go;
			using(Engine.Build())
			{
				go = _factory();
				go.name = name + "(Clone)";
			}
			return go;
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !_destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool i_value)
		{
			if(_active == i_value) return;
			bool before = activeInHierarchy;
			_active = i_value;
			if(before != activeInHierarchy) Engine.ActivationChanged(this, !before);
		}

		public T GetComponent<T>() where T : class
		{
			foreach(Component c in _components)
				if(c is T t) return t;
			return null;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type i_type)
		{
			Component c = (Component)Activator.CreateInstance(i_type, true);
			c.gameObject = this;
			_components.Add(c);
			Engine.Added(c);
			return c;
		}

		public void SendMessage(string i_method, SendMessageOptions i_options) { SendMessage(i_method, null, i_options, false); }
		public void SendMessage(string i_method, object i_value, SendMessageOptions i_options) { SendMessage(i_method, i_value, i_options, true); }
		void SendMessage(string i_method, object i_value, SendMessageOptions i_options, bool i_hasValue)
		{
			bool found = false;
			foreach(Component c in _components.ToArray())
				if(c is MonoBehaviour) found |= Engine.Invoke(c, i_method, i_hasValue ? new object[] { i_value } : new object[0]);
			if(!found && i_options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + i_method + " has no receiver! (" + name + ")");
		}

		/// <summary>
		/// Only the name is matched; Unity also takes a path made of a parent's name, a slash and a
		/// child's name.
		/// </summary>
		public static GameObject Find(string i_name)
		{
			foreach(GameObject go in Engine._objects)
				if(go.name == i_name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag(string i_tag)
		{
			foreach(GameObject go in Engine._objects)
				if(go.tag == i_tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal bool _awoken, _started, _onEnableCalled;

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public void SendMessage(string i_method, SendMessageOptions i_options) { gameObject.SendMessage(i_method, i_options); }
		public void SendMessage(string i_method, object i_value, SendMessageOptions i_options) { gameObject.SendMessage(i_method, i_value, i_options); }
		internal virtual void Tick() { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if(_enabled == value) return;
				_enabled = value;
				if(_awoken && gameObject.activeInHierarchy) Engine.EnableChanged(this, value);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator i_routine) { return Engine.StartCoroutine(this, i_routine); }
		public Coroutine StartCoroutine(string i_method)
		{
			return Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, i_method, new object[0]));
		}
		public static void print(object i_message) { Debug.Log(i_message); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return _parent; } set { SetParent(value); } }
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return _children.Count; } }
		public Transform GetChild(int i_index) { return _children[i_index]; }
		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		/// <summary>
		/// Rotation plays no part here: the world position is the parents' positions plus scaled
		/// offsets, where Unity also turns each offset by the parent's rotation, and rotation is a
		/// plain field rather than combined with the parents'.
		/// </summary>
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set
			{
				if(_parent == null) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale, d = value - _parent.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void SetParent(Transform i_parent)
		{
			if(i_parent == _parent) return;
			Vector3 world = position;
			bool before = gameObject.activeInHierarchy;
			if(_parent != null) _parent._children.Remove(this);
			_parent = i_parent;
			if(_parent != null) _parent._children.Add(this);
			position = world;
			if(before != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !before);
		}
		public void SetAsFirstSibling()
		{
			if(_parent == null) return;
			_parent._children.Remove(this);
			_parent._children.Insert(0, this);
		}
		public void Rotate(Vector3 i_euler) { rotation = rotation * Quaternion.Euler(i_euler.x, i_euler.y, i_euler.z); }
		public void Rotate(float i_x, float i_y, float i_z) { Rotate(new Vector3(i_x, i_y, i_z)); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
	}
}
