// Stand-in for the game's auth server (https://authdev.example/apis/): a small program on loopback
// that holds its accounts while it runs. Start: dotnet run --project stubs/AuthServer -- PORT
// join_request (id, passwd) makes an account; auth_request (id, passwd) returns a new access key;
// check_access_key accepts a key it issued, from the access_key request header. Answers carry
// "code" (0 for success) and "message" when refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;

public static class AuthServer
{
	static readonly Dictionary<string, string> _passwords = new Dictionary<string, string>();
	static readonly Dictionary<string, string> _keys = new Dictionary<string, string>();

	public static void Main(string[] i_args)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + (i_args.Length > 0 ? i_args[0] : "8123") + "/apis/");
		listener.Start();
		Console.WriteLine("auth server listening on " + string.Join(" ", listener.Prefixes));
		while(true)
		{
			HttpListenerContext context = listener.GetContext();
			object answer;
			using(StreamReader reader = new StreamReader(context.Request.InputStream))
				answer = Answer(context.Request.Url.AbsolutePath.TrimEnd('/'), HttpUtility.ParseQueryString(reader.ReadToEnd()), context.Request.Headers["access_key"]);
			byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}
	}

	static object Refuse(int i_code, string i_message) { return new { code = i_code, message = i_message }; }

	static object Answer(string i_path, System.Collections.Specialized.NameValueCollection i_form, string i_accessKey)
	{
		string id = i_form["id"], password = i_form["passwd"], known;
		switch(i_path.Substring(i_path.LastIndexOf('/') + 1))
		{
		case "join_request":
			if(string.IsNullOrEmpty(id) || string.IsNullOrEmpty(password)) return Refuse(1, "An account name and a password are needed.");
			if(_passwords.ContainsKey(id)) return Refuse(2, "That account name is taken.");
			_passwords[id] = password;
			return new { code = 0, message = "ok" };
		case "auth_request":
			if(id == null || !_passwords.TryGetValue(id, out known) || known != password) return Refuse(3, "Wrong account name or password.");
			string key = Guid.NewGuid().ToString("N");
			_keys[key] = id;
			return new { code = 0, result = new { access_key = key } };
		case "check_access_key":
			if(i_accessKey == null || !_keys.TryGetValue(i_accessKey, out known)) return Refuse(4, "The login has expired. Please log in again.");
			return new { code = 0, result = new { id = known } };
		default:
			return Refuse(5, "Unknown request.");
		}
	}
}
