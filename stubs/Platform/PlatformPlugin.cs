// Stand-in for the phone platform's Android plugin (a sign-in and billing service), registered under
// its Java class name by the program that plays the phone. It answers as the Java side does, by
// UnitySendMessage to the AndroidBridge object. CallLogin answers with the login that the
// PLATFORM_LOGIN setting names (GUEST, or a user id), and not at all where the setting is absent.
// PayBasic always answers unpaid; only a test's own call to AnswerPaid makes it answer paid.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class PlatformPlugin
{
	public const string JavaClass = "com.branodor.unity.plugins.MainUnityActivity";
	bool _paid;

	/// <summary>For tests only: the next purchases are answered as paid.</summary>
	public void AnswerPaid() { _paid = true; }

	static void Answer(string i_method, Dictionary<string, object> i_values)
	{
		AndroidJavaClass.UnitySendMessage("AndroidBridge", i_method, JsonSerializer.Serialize(i_values));
	}

	static Dictionary<string, object> Login(string i_login)
	{
		bool guest = i_login == "GUEST";
		return new Dictionary<string, object> { { "CODE", 0 }, { "PARAM_USER_UID", guest ? "guest-device" : i_login }, { "PARAM_LOGIN_TYPE", guest ? "GUEST" : "PLATFORM" } };
	}

	public void CallLogin(string i_appcode, string i_appkey, string i_securitykey, bool i_hideGuest, bool i_testMode)
	{
		string login = Environment.GetEnvironmentVariable("PLATFORM_LOGIN");
		Debug.Log("Platform: login screen" + (login == null ? " stays open" : " answers " + login));
		if(login != null) Answer("onLoginResult", Login(login));
	}

	public void CallLoginValidCheck(string i_appcode, string i_appkey, string i_securitykey, bool i_testMode)
	{
		Dictionary<string, object> answer = Login(Environment.GetEnvironmentVariable("PLATFORM_LOGIN") ?? "GUEST");
		answer["PARAM_LOGIN_VALID_CHECK"] = "true";
		Answer("onLoginResult", answer);
	}

	public void CallLogout() { Debug.Log("Platform: logout"); }

	public void CallBranodorPlatForm(string i_appcode, string i_appkey, string i_securitykey, bool i_testMode) { Debug.Log("Platform: page opened"); }

	public void PayBasic(string i_productId, string i_uuid, string i_cpseq, string i_appseq, string i_param)
	{
		Answer("onPurchaseResult", new Dictionary<string, object> { { "RESULT_CODE", _paid ? 100 : 300 }, { "ORDER_NO", _paid ? "order-" + i_productId : string.Empty }, { "APP_PARAM", i_param } });
	}
}
