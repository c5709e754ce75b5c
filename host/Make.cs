// Builds the objects of the scenes and prefabs in code, as a scene file would hold them.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Make
{
	/// <summary>
	/// One blank sprite, shared by every Image this class makes and by each sprite field the scenes
	/// fill.
	/// </summary>
	public static readonly Sprite Blank = new Sprite { name = "blank" };

	/// <summary>
	/// Parents the object only when a parent is given; with null it stays a root. The active state
	/// is set after parenting, so i_active = false hides the object and everything later put under
	/// it.
	/// </summary>
	public static GameObject Obj(string i_name, Transform i_parent, bool i_active = true)
	{
		GameObject go = new GameObject(i_name);
		if(i_parent != null) go.transform.SetParent(i_parent);
		go.SetActive(i_active);
		return go;
	}

	/// <summary>
	/// Same as Obj, except a RectTransform is part of the object from creation, which the UI
	/// components added afterwards use.
	/// </summary>
	public static GameObject UI(string i_name, Transform i_parent, bool i_active = true)
	{
		GameObject go = new GameObject(i_name, typeof(RectTransform));
		if(i_parent != null) go.transform.SetParent(i_parent);
		go.SetActive(i_active);
		return go;
	}

	/// <summary>The screen's object named Canvas, tagged Canvas, holding its main script.</summary>
	public static T Canvas<T>() where T : Component
	{
		// The Canvas component exists from creation, so scripts can fetch it with GetComponent, as
		// Game3 does for the HP bar manager. The size is read from the screen when the canvas is
		// made.
		GameObject go = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
		go.tag = "Canvas";
		((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		return go.AddComponent<T>();
	}

	public static Text Text(string i_name, Transform i_parent, string i_text = "")
	{
		Text text = UI(i_name, i_parent).AddComponent<Text>();
		text.text = i_text;
		return text;
	}

	/// <summary>
	/// Each image starts with the blank sprite rather than no sprite.
	/// </summary>
	public static Image Image(string i_name, Transform i_parent, bool i_active = true)
	{
		Image image = UI(i_name, i_parent, i_active).AddComponent<Image>();
		image.sprite = Blank;
		return image;
	}

	public static Button Button(string i_name, Transform i_parent, Action i_onClick, bool i_active = true)
	{
		// Buttons, toggles, inputs, panels and gold panels all sit on an Image. This is why the
		// scenes can call GetComponent<Image>() on a button.
		Button button = Image(i_name, i_parent, i_active).gameObject.AddComponent<Button>();
		button.onClick.AddListener(i_onClick);
		return button;
	}

	public static Toggle Toggle(string i_name, Transform i_parent, Action<bool> i_onChange)
	{
		Toggle toggle = Image(i_name, i_parent).gameObject.AddComponent<Toggle>();
		toggle.onValueChanged.AddListener(i_onChange);
		return toggle;
	}

	public static InputField Input(string i_name, Transform i_parent)
	{
		return Image(i_name, i_parent).gameObject.AddComponent<InputField>();
	}

	public static Slider Slider(string i_name, Transform i_parent)
	{
		return UI(i_name, i_parent).AddComponent<Slider>();
	}

	public static T Panel<T>(string i_name, Transform i_parent, bool i_active = true) where T : Component
	{
		return Image(i_name, i_parent, i_active).gameObject.AddComponent<T>();
	}

	/// <summary>The message box: a text with OK and Cancel, hidden until a message is set.</summary>
	public static UIMessageBox MessageBox(Transform i_parent)
	{
		// The box starts inactive. Its OK and Cancel buttons are wired straight to the box's own
		// handlers.
		UIMessageBox box = Panel<UIMessageBox>("MessageBox", i_parent, false);
		box._textMessage = Text("Message", box.transform);
		box._buttonOK = Button("OK", box.transform, box.OnClickOK).gameObject;
		box._buttonCancel = Button("Cancel", box.transform, box.OnCkickCancel).gameObject;
		return box;
	}

	/// <summary>The gold or crystal counter, which opens that tab of the shop.</summary>
	public static UIGoldPanel GoldPanel(string i_name, Transform i_parent, UPGRADETYPE i_type)
	{
		UIGoldPanel panel = Image(i_name, i_parent).gameObject.AddComponent<UIGoldPanel>();
		panel._type = i_type;
		panel._textGold = Text(i_name + "Count", panel.transform);
		// The gold counter is clickable: a Button on the same object calls OnClickGold.
		panel.gameObject.AddComponent<Button>().onClick.AddListener(panel.OnClickGold);
		return panel;
	}
}
