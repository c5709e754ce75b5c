using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// HTTP 요청 도우미. 응답이 오면 OnHttpRequest(id, www) 이벤트를 보낸다.
/// </summary>
public class WWWHelper : MonoBehaviour
{
	public delegate void HttpRequestDelegate(int id, WWW www);
	public event HttpRequestDelegate OnHttpRequest;

	private static WWWHelper _instance = null;

	public static WWWHelper Instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject obj = new GameObject("WWWHelper");
				_instance = obj.AddComponent<WWWHelper>();
				DontDestroyOnLoad(obj);
			}
			return _instance;
		}
	}

	// 폼으로 전송
	public void post(int i_id, string i_url, IDictionary<string, string> i_fields)
	{
		StartCoroutine(WaitForRequest(i_id, new WWW(i_url, MakeForm(i_fields))));
	}

	// 억셋 키를 헤더에 담아 전송
	public void postHeader(int i_id, string i_url, IDictionary<string, string> i_fields, string i_accessKey)
	{
		WWWForm form = MakeForm(i_fields);
		Dictionary<string, string> headers = form.headers;
		// Starting from the form's headers keeps the content type that matches form.data, then the
		// key is added under access_key.
		headers["access_key"] = i_accessKey;
		StartCoroutine(WaitForRequest(i_id, new WWW(i_url, form.data, headers)));
	}

	// 호출한 쪽이 바로 비우므로 필드는 여기서 읽어둔다.
	WWWForm MakeForm(IDictionary<string, string> i_fields)
	{
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string, string> field in i_fields)
		{
			form.AddField(field.Key, field.Value);
		}
		return form;
	}

	IEnumerator WaitForRequest(int i_id, WWW i_www)
	{
		// Resumes once the request has ended, failed or not, so subscribers must check the WWW's
		// error themselves.
		yield return i_www;
		if(OnHttpRequest != null)
		{
			OnHttpRequest(i_id, i_www);
		}
	}
}
