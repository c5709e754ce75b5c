// Stand-in for Unity's UI: Canvas, Text, Image, Button, Toggle (with its group), Slider, InputField
// and the UnityEvent that their callbacks run through. Nothing is drawn; the state is kept.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> _calls = new List<Action>();
		public void AddListener(Action i_call) { _calls.Add(i_call); }
		public void Invoke() { foreach(Action a in _calls.ToArray()) a(); }
	}
	public class UnityEvent<T>
	{
		readonly List<Action<T>> _calls = new List<Action<T>>();
		public void AddListener(Action<T> i_call) { _calls.Add(i_call); }
		public void Invoke(T i_value) { foreach(Action<T> a in _calls.ToArray()) a(i_value); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }

	public class Text : Graphic
	{
		public string text = string.Empty;
		public TextAnchor alignment;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Selectable : Behaviour { public bool interactable = true; }

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class ToggleGroup : Behaviour
	{
		internal readonly List<Toggle> _toggles = new List<Toggle>();
	}

	/// <summary>In a group, turning one on turns the others off first; its own event comes last.</summary>
	public class Toggle : Selectable
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		ToggleGroup _group;
		bool _isOn;
		public ToggleGroup group
		{
			get { return _group; }
			set { _group?._toggles.Remove(this); _group = value; _group?._toggles.Add(this); }
		}
		public bool isOn
		{
			get { return _isOn; }
			set
			{
				if(_isOn == value) return;
				_isOn = value;
				if(value && _group != null)
					foreach(Toggle t in _group._toggles.ToArray())
						if(t != this) t.isOn = false;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class Slider : Selectable
	{
		float _value;
		public float value { get { return _value; } set { _value = Math.Clamp(value, 0f, 1f); } }
	}

	public class InputField : Selectable { public string text = string.Empty; }
}
