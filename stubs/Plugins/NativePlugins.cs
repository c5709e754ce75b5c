// Stand-ins for the game's two small native plugins: DisableSystemUI hides a phone's navigation bar,
// TextGizmo draws labels in the editor's scene view. Off a phone and off the editor there is nothing to do.
using UnityEngine;

public static class DisableSystemUI
{
	public static void DisableNavUI() { }
}

public static class TextGizmo
{
	public static void Draw(Vector3 i_position, string i_text) { }
}
