// Stand-in for the Tapjoy SDK (offer wall and placements): Connect succeeds, a placement has content
// once requested, and showing it opens and closes its view at once.
using System;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static bool IsConnected { get; private set; }
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action<int> OnViewWillOpen, OnViewDidOpen, OnViewWillClose, OnViewDidClose;

		public static void Connect()
		{
			IsConnected = true;
			OnConnectSuccess?.Invoke();
		}

		internal static void ShowView()
		{
			OnViewWillOpen?.Invoke(0);
			OnViewDidOpen?.Invoke(0);
			OnViewWillClose?.Invoke(0);
			OnViewDidClose?.Invoke(0);
		}
	}

	public class TJPlacement
	{
		public readonly string _name;
		bool _hasContent;
		TJPlacement(string i_name) { _name = i_name; }

		public static TJPlacement CreatePlacement(string i_name) { return new TJPlacement(i_name); }
		public void RequestContent() { _hasContent = Tapjoy.IsConnected; }
		public bool IsContentAvailable() { return _hasContent; }
		public bool IsContentReady() { return _hasContent; }
		public void ShowContent()
		{
			UnityEngine.Debug.Log("Tapjoy placement shown: " + _name);
			_hasContent = false;
			Tapjoy.ShowView();
		}
	}
}
