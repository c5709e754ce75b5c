using System.Diagnostics;
using System.Text.Json;
using System.Text.RegularExpressions;

/// <summary>Plays the game through the host as a person would: a new process, a save file of its own, commands on its input.</summary>
public class Player
{
	public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
	public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
	public string Errors = string.Empty;
	Process _host;
	Task<string> _errors;

	/// <summary>Writes a save as the game would have left it.</summary>
	public Player Saved(Dictionary<string, object> i_prefs)
	{
		File.WriteAllText(PrefsFile, JsonSerializer.Serialize(i_prefs));
		return this;
	}

	public Dictionary<string, JsonElement> Prefs()
	{
		return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(PrefsFile));
	}

	/// <summary>Starts the game and waits at the title.</summary>
	public Player Start()
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
		start.Environment["PLAYERPREFS_FILE"] = PrefsFile;
		foreach(var s in Settings) start.Environment[s.Key] = s.Value;
		_host = Process.Start(start);
		_errors = _host.StandardError.ReadToEndAsync();
		Do("wait 9");
		return this;
	}

	public void Do(params string[] i_commands)
	{
		foreach(string c in i_commands) _host.StandardInput.WriteLine(c);
	}

	/// <summary>What the screen shows now.</summary>
	public string Show()
	{
		Do("show");
		string screen = string.Empty, line;
		while((line = _host.StandardOutput.ReadLine()) != null && line.Length > 0) screen += line + "\n";
		return screen;
	}

	/// <summary>Ends the input and returns what the host printed after the last show.</summary>
	public string End()
	{
		_host.StandardInput.Close();
		string rest = _host.StandardOutput.ReadToEnd();
		Assert.True(_host.WaitForExit(120000), "the host did not end");
		Errors = _errors.Result;
		return rest;
	}

	/// <summary>Boots to the title, runs the commands, and returns what the host printed.</summary>
	public string Play(params string[] i_commands)
	{
		Start().Do(i_commands);
		return End();
	}

	/// <summary>The last screen that show printed.</summary>
	public static string LastScreen(string i_output)
	{
		return i_output.Substring(i_output.LastIndexOf("scene "));
	}

	public const string Guest = "click LoginBar/Guest\nwait 0.5\nclick OK\nwait 1\nclick OK";

	/// <summary>The enemies on the screen: where they stand.</summary>
	public static List<string> Enemies(string i_screen)
	{
		return Regex.Matches(i_screen, "ENEMY hp \\d+/\\d+ at (\\d+ \\d+)").Select(m => m.Groups[1].Value).ToList();
	}
}
