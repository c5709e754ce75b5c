/*
 * Connects the game to a native Android plugin object that it reads from a static field of a Java
 * activity class. Start registers the singleton, attaches the JNI thread and calls Initiate to
 * fetch that object, and the other methods forward login, logout, platform and payment requests to
 * it along with the app credentials and the test flag. Replies come back as JSON strings through
 * onLoginResult and onPurchaseResult, which update the login state and pass the raw string on to
 * the object tagged Canvas. Every frame, Update calls ValidCheck, which asks the plugin to
 * revalidate the login once the user has been logged in for 30 seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidBridgeLogin : MonoBehaviour 
{
	AndroidJavaObject AndroidPlugin;
	/// <summary>
	/// This is assigned in Start, not Awake, so Instance() returns null until this component's
	/// Start has run.
	/// </summary>
	private static AndroidBridgeLogin 	_instance 	= null;
	
	public static AndroidBridgeLogin Instance() {
		return _instance; 
	}

	private string strLabelPayment=string.Empty;

	/// <summary>
	/// Holds Initiate's result: 0 on success, -1 on failure, and 100 before Start has run.
	/// </summary>
	int				_ret		= 100;
	string			_cpseq		= "YOUR_CP_SEQ";
	string 			_appseq		= "YOUR_APP_SEQ";
	string			_appcode	= "YOUR_APP_CODE";
	string			_appkey		= "YOUR_APP_KEY";
	string			_securitykey= "YOUR_SECURITY_KEY";
	/// <summary>
	/// Empty until the first successful login reply fills it, and passed as the user id with every
	/// payment request.
	/// </summary>
	string			_uuid		= string.Empty;
	public bool   	_isTestMode ;
	public bool     _isLogin = false;
	/// <summary>
	/// Starts true and becomes false after the first non-guest login. StartLogin passes the inverse
	/// as the fourth plugin argument.
	/// </summary>
	public bool		_isViewGuest	= true;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
		_instance = this;
		
		print("android login start");
		if(VersionInfo.Instance() != null)
		{
			// Test mode comes from VersionInfo when it exists; otherwise the value set in the
			// inspector is kept.
			_isTestMode = VersionInfo.Instance()._testPlatform;
		}
		// Attaches the current thread to the Java VM before Initiate makes its first JNI calls.
		AndroidJNI.AttachCurrentThread();
		_ret = Initiate();
	}

	void Destroy(){
		if(AndroidPlugin != null)
			AndroidPlugin.Dispose();
	}

	public void StartLogin(){
		print("StartLogin1 : "+_isViewGuest);
		// AndroidPlugin is not null-checked here, so this needs Initiate to have succeeded.
		AndroidPlugin.Call("CallLogin", _appcode, _appkey, _securitykey, !_isViewGuest, _isTestMode);
		print("StartLogin2");
	}

	public void Logout(){
		_isLogin = false;
		if(AndroidPlugin != null)
			AndroidPlugin.Call("CallLogout");
	}
	public void StartPlatform(){
		// The branch depends on GameData's login flag, not on this class's _isLogin. When the user
		// is not logged in, a login is started with true in the fourth argument.
		if(GameData.Instance()._isLogin)
		{
			print("CallBranodorPlatForm : "+_isTestMode);
			AndroidPlugin.Call("CallBranodorPlatForm", _appcode, _appkey, _securitykey, _isTestMode);
		}
		else
		{
			AndroidPlugin.Call("CallLogin", _appcode, _appkey, _securitykey, true, _isTestMode);

		}
	}
	
	public void StartPayRaiz(int i_index){
		print("StartPayraiz1");
		if(AndroidPlugin != null)
		{
			print("StartPayraiz2");
			// Any index outside 0 to 5 leaves this default, which is the same product as index 0.
			string productId = "90817C246E6ED51451E66F995E13F28E3B";
			switch(i_index)
			{
				case 0: productId="90817C246E6ED51451E66F995E13F28E3B";break;
				case 1: productId="908BB2167AE011A1814608105A3A6D7459";break;
				case 2: productId="904CB58C0A078F6DB694F2A8E43753BFA9";break;
				case 3: productId="90156DF19DCC8D1CF4F80BF0C8CE90362F";break;
				case 4: productId="90EA3ADC09AED61157D34B73B34B5F4D80";break;
				case 5: productId="903D4B7CCBC22A3C7DCF43897971551B5D";break;
			}
			print("StartPayraiz3");
			// The user id is _uuid, which is still empty if no login reply has arrived.
			AndroidPlugin.Call("PayBasic" , productId, _uuid, _cpseq, _appseq, string.Empty);
			print("StartPayraiz4");
		}
	}
	

	public void CheckLogout()
	{
	}
	
	
	/// <summary>
	/// Returns 0 once the static instance field gives a non-null object, and -1 if it is null or if
	/// any exception is thrown. The class handle is disposed as soon as the instance reference has
	/// been read.
	/// </summary>
	int Initiate()
	{
		//Get the Android plugin class.
		try
		{
			AndroidJavaClass androidClass = new AndroidJavaClass("com.branodor.unity.plugins.MainUnityActivity");
			print("androidClass => "+androidClass);
			if(androidClass != null)
			{
				AndroidPlugin = androidClass.GetStatic<AndroidJavaObject>("instance");
				print(AndroidPlugin);
				androidClass.Dispose();
				
				if(AndroidPlugin == null)	//Init Failure
				{
					print("launchActivity - androidplugin is null");
					return -1;
				}
				
				print("launchActivity5");
				print("AndroidLogin Success" );
				return 0;	//Init Success
			}
		}
		catch(Exception e)
		{
			print(e.ToString());
		}
		return -1;	//Init Failure
	}
	
	

	//Login Action
	public void onLoginResult(string strParam)
	{
		strLabelPayment = "Result of Login request = "+strParam;
		print(strLabelPayment);
		// The reply must be a JSON object with a numeric CODE. A missing key throws from the
		// indexer, and a non-numeric value makes int.Parse throw.
		Dictionary<string , object> dicTemp = MyJson.Read(strParam);

		int nRet = int.Parse(dicTemp["CODE"].ToString());

		// A successful reply while not logged in is treated as a new login. A successful reply
		// while already logged in is treated as the answer to a ValidCheck request.
		if(!_isLogin && nRet == 0)
		{
			_uuid = dicTemp["PARAM_USER_UID"].ToString();
			print("LoginUUID : "+_uuid);
			
			//GUEST   
			string loginType = dicTemp["PARAM_LOGIN_TYPE"].ToString();
			print ("LoginType : " + loginType);

			// Only the exact string GUEST counts as a guest login. Once any other type has been
			// seen, _isViewGuest stays false for the rest of the session.
			bool guest = (loginType.Equals("GUEST"))?true:false;
			if(!guest)
				_isViewGuest = false;
			print("Login ViewGuest : "+_isViewGuest);

			GameObject obj = GameObject.FindGameObjectWithTag("Canvas");
			if(obj!=null)
				obj.SendMessage("OnLoginResult" , strParam , SendMessageOptions.DontRequireReceiver); 
			_isLogin = true;
		}else if(_isLogin && nRet == 0)
		{	//로그인 후 체크 때문에 들어오는 곳. 
			// bool.Parse accepts only true or false, ignoring case. A false result logs out and
			// sends the game back to the main scene.
			bool bCheck = bool.Parse(dicTemp["PARAM_LOGIN_VALID_CHECK"].ToString());
			if(!bCheck)
			{	//로그인 안되어 있을 경우. 
				Logout();
				SceneManager.Instance().ChangeNextScene(SCENETYPE.MAIN);
			}
		}

		// Any nonzero code clears the login, so the next successful reply is handled as a fresh
		// login.
		if(nRet != 0) _isLogin = false;

		// Resetting to zero re-arms ValidCheck after every reply. For example, a reply at time T
		// schedules the next validity request for about T+30 seconds.
		_validCheckTime = 0.0f;
	}

	public void onPurchaseResult(string strParam)
	{
		strLabelPayment = "Result of payment request = " + strParam;
		
		print("onPurchaseResult : "+strParam);
		GameObject obj = GameObject.FindGameObjectWithTag("Canvas");
		if(obj!=null)
			obj.SendMessage("OnPurchaseResult" , strParam , SendMessageOptions.DontRequireReceiver); 
	}

	float _validCheckTime = 0.0f;
	public void ValidCheck()
	{
		if(!_isLogin)	{ return ; }
		if(AndroidPlugin == null)	{ return ; }

		_validCheckTime += Time.deltaTime;
		// At 60 fps this triggers after about 1800 frames. The huge negative value stops further
		// requests until onLoginResult resets the timer to zero.
		if(_validCheckTime > 30.0f)
		{
			_validCheckTime = -10000000000.0f;
			AndroidPlugin.Call("CallLoginValidCheck", _appcode, _appkey, _securitykey, _isTestMode);
		}		
	}
	
	// Update is called once per frame
	void Update () {
		ValidCheck();
	}
	
	void OnGUI () 
	{
	}
}
