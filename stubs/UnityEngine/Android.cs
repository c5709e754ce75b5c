// Stand-in for the Unity engine's Android bridge: AndroidJNI, AndroidJavaClass and AndroidJavaObject.
// A Java class is a plugin stand-in registered under its Java name; it answers as Java does, by
// UnitySendMessage to a named GameObject, delivered on the next frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}

	public class AndroidJavaObject : IDisposable
	{
		internal object _target;
		internal AndroidJavaObject(object i_target) { _target = i_target; }
		public void Call(string i_method, params object[] i_args)
		{
			MethodInfo m = _target.GetType().GetMethod(i_method);
			if(m == null) throw new MissingMethodException(_target.GetType().Name, i_method);
			m.Invoke(_target, i_args);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		static readonly Dictionary<string, object> _plugins = new Dictionary<string, object>();
		public static void Register(string i_className, object i_plugin) { _plugins[i_className] = i_plugin; }

		readonly string _className;
		public AndroidJavaClass(string i_className) : base(null) { _className = i_className; }

		/// <summary>The static "instance" field: the registered plugin, or null where none is.</summary>
		public T GetStatic<T>(string i_field) where T : class
		{
			object plugin;
			return _plugins.TryGetValue(_className, out plugin) ? new AndroidJavaObject(plugin) as T : null;
		}

		public static void UnitySendMessage(string i_object, string i_method, string i_param)
		{
			Engine.Post(() =>
			{
				GameObject go = GameObject.Find(i_object);
				if(go != null) go.SendMessage(i_method, i_param, SendMessageOptions.DontRequireReceiver);
			});
		}
	}
}
