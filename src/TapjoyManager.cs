/*
 * Connects to Tapjoy and manages offer placements. OnEnable subscribes to connection and view
 * events and starts a connection if none exists, and OnDisable removes the same handlers. Init
 * stores a placement name and either connects or, when already connected, creates the placement
 * and requests its content. ShowPlacement later shows it once Tapjoy reports the content both
 * available and ready. The view handlers keep viewIsShowing in step with the open content view.
 */
using UnityEngine;
using TapjoyUnity;
using SmartLocalization;

public class TapjoyManager : MonoBehaviour 
{
	private static TapjoyManager _instance;
	// UI State handling
	private enum UIState { Placement, Event, User, };
	private UIState uiState;
	public bool viewIsShowing;
	public bool isConnected = false;
	public UIMessageBox _messageBox;
	public string _msg;
	public TJPlacement _placement;
	public string _placementName = "OfferWall";

	void Awake()
	{
		_instance = this;
	}

	public static TapjoyManager Instance()
	{
		return _instance;
	}

	void OnEnable ()
	{
		_msg = string.Empty;

		// Added on every enable, as OnDisable removes them.
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		Tapjoy.OnConnectFailure += HandleConnectFailure;

		// subscribe to content show/dismiss notifications
		Tapjoy.OnViewWillOpen += HandleViewWillOpen;
		Tapjoy.OnViewDidOpen +=  HandleViewDidOpen;
		Tapjoy.OnViewWillClose += HandleViewWillClose;
		Tapjoy.OnViewDidClose += HandleViewDidClose;

		print ("Tapjoy - Start");
		
		if ( !Tapjoy.IsConnected )
		{
			print ("Tapjoy - Start Connect");
			Tapjoy.Connect();
		}
	}

	/// <summary>
	/// Returns null while not connected. Otherwise the placement's content request starts at once,
	/// so readiness has to be checked later.
	/// </summary>
	public TJPlacement Create(string i_placementName)
	{
		if(Tapjoy.IsConnected == false) return null;

		TJPlacement placement = TJPlacement.CreatePlacement(i_placementName);
		print ("Tapjoy - CreatePlacement " + i_placementName );
		if(placement != null)
		{
			print ("Tapjoy - RequestContent " + i_placementName );
			placement.RequestContent();
		}

		return placement;
	}
	
	public void Init( string i_placementName )
	{
		_placementName = i_placementName;
		// No placement is created while not connected. HandleConnectSuccess only sets isConnected,
		// so Init has to be called again after connecting to fill _placement.
		if ( Tapjoy.IsConnected == false )
		{
			print ("Tapjoy - Start Connect");
			Tapjoy.Connect();
		}
		else
		{
			_placement = Create(i_placementName);
		}
	}
	
	// event handling
	private void OnDisable()
	{
		Debug.Log("C#: Disabling and removing Tapjoy Delegates");
		Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
		Tapjoy.OnConnectFailure -= HandleConnectFailure;
		Tapjoy.OnViewWillOpen -= HandleViewWillOpen;
		Tapjoy.OnViewDidOpen -= HandleViewDidOpen;
		Tapjoy.OnViewWillClose -= HandleViewWillClose;
		Tapjoy.OnViewDidClose -= HandleViewDidClose;
	}

	public void HandleConnectSuccess()
	{
		Debug.Log("C#: Handle Connect Success");
		isConnected = true;
		print ("Tapjoy - Connected");
	}

	/// <summary>
	/// True only when Tapjoy is connected, the placement exists, and its content is both available
	/// and ready.
	/// </summary>
	public bool IsContentAvailable(TJPlacement i_placement)
	{
		if(Tapjoy.IsConnected == false) return false;
		if(i_placement == null)
		{
			return false;
		}
		
		if(i_placement.IsContentAvailable() == false)
		{
			print ("Tapjoy - check : content not available");
			return false;
		}

		return i_placement.IsContentReady();
	}

	/// <summary>
	/// Unlike IsContentAvailable, this does not check the connection. It shows content only when it
	/// is available and ready, and otherwise just logs.
	/// </summary>
	public void ShowPlacement(TJPlacement i_placement)
	{
		if(i_placement == null) 
		{
			print ("Placement is NULL");
			return;
		}
		
		if(i_placement.IsContentAvailable() == true)
		{
			print ("Tapjoy - placement.IsContentAvailable()");
			if(i_placement.IsContentReady() == true)
			{
				print ("Tapjoy - placement.IsContentReady()");
				i_placement.ShowContent();
			}
			else
				Debug.Log("Direct play video not ready to show.");
		}
		else
			Debug.Log("No direct play video to show.");
	}
	
	public void HandleConnectFailure()
	{
		Debug.Log("C#: Handle Connect Failure");
	}

	public void HandleViewWillOpen(int viewType)
	{
		Debug.Log("C#: HandleViewWillOpen, viewType: " + viewType);
	}
	/// <summary>
	/// viewIsShowing is set once a view has opened and cleared once it has closed, not on the
	/// will-open or will-close events.
	/// </summary>
	public void HandleViewDidOpen(int viewType)
	{
		Debug.Log("C#: HandleViewDidOpen, viewType: " + viewType);
		viewIsShowing = true;
	}
	public void HandleViewWillClose(int viewType)
	{
		Debug.Log("C#: HandleViewWillClose, viewType: " + viewType);
	}
	public void HandleViewDidClose(int viewType)
	{
		Debug.Log("C#: HandleViewDidClose, viewType: " + viewType);
		viewIsShowing = false;
	}

	// Update is called once per frame
	void Update () {
	}
}
