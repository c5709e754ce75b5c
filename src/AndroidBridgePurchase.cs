/*
 * Fetches the same static plugin instance as the login bridge and uses it only to send PayBasic
 * payment requests for six product indices. Purchase replies arrive through onPurchaseResult and
 * are forwarded unparsed to the object tagged Canvas. Unlike the login bridge, this class does not
 * catch exceptions during initialisation and does not register a singleton.
 */
using UnityEngine;

public class AndroidBridgePurchase : MonoBehaviour {
	
	AndroidJavaObject 	AndroidPlugin;
	AndroidJavaClass 	androidClass;
	
	string strLabelPayment=string.Empty;
	
	string _cpseq		= "YOUR_CP_SEQ";
	
	string _appseq		= "YOUR_APP_SEQ";
		
	//Init
	void Start () 
	{
		AndroidJNI.AttachCurrentThread();
		Initiate();
	}
	
	void Destroy()
	{
		if(AndroidPlugin != null)
			AndroidPlugin.Dispose();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	int Initiate()
	{
		//Get the Android plugin class.
		androidClass = new AndroidJavaClass("com.branodor.unity.plugins.MainUnityActivity");
		if(androidClass != null)
		{
			print("PayRaiz AndroidJavaClass Success!");
			AndroidPlugin = androidClass.GetStatic<AndroidJavaObject>("instance");
			androidClass.Dispose();
			// A null instance field means the plugin activity has not published itself, so no
			// payment calls are made afterwards.
			if(AndroidPlugin == null)	{ print("PayRaiz Init Failure!"); return -1;} //Init Failure	
		}
		print("PayRaiz Init Success!");
		return 0; //Init Success
	}
	
	public void StartPayRaiz(int i_index)
	{
		// androidClass is only assigned in Initiate, so this returns early if Start has not run.
		// The handle stays non-null after being disposed.
		if(androidClass == null)	return ;
		print("StartPayRaiz : "+i_index);
		
		if(AndroidPlugin != null)
		{
			print("StartPayRaiz2");
			string productId = "90817C246E6ED51451E66F995E13F28E3B";
			string productName = "ruby01";
			// Indices outside 0 to 5 keep the defaults, which match index 0.
			switch(i_index)
			{
				case 0: productId="90817C246E6ED51451E66F995E13F28E3B";	productName = "ruby01";break;
				case 1: productId="908BB2167AE011A1814608105A3A6D7459";	productName = "ruby02";break;
				case 2: productId="904CB58C0A078F6DB694F2A8E43753BFA9";	productName = "ruby03";break;
				case 3: productId="90156DF19DCC8D1CF4F80BF0C8CE90362F";	productName = "ruby04";break;
				case 4: productId="90EA3ADC09AED61157D34B73B34B5F4D80";	productName = "ruby05";break;
				case 5: productId="903D4B7CCBC22A3C7DCF43897971551B5D";	productName = "ruby06";break;
			}
			
			// The second argument is the fixed string PayBasic, whereas the login bridge passes
			// the user's id in this position.
			AndroidPlugin.Call("PayBasic" , productId, "PayBasic", _cpseq, _appseq, string.Empty);
		}
	}
	
	public void onPurchaseResult(string strParam)
	{
		strLabelPayment = "Result of payment request = " + strParam;
		
		GameObject obj = GameObject.FindGameObjectWithTag("Canvas");
		if(obj!=null)
			obj.SendMessage("OnPurchaseResult" , strParam , SendMessageOptions.DontRequireReceiver); 
	}
	
	void OnGUI () 
	{
	}
}
