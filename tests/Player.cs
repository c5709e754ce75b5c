using System.Diagnostics;
using System.Text.Json;

/// <summary>Plays the game through the host as a person would: a new process, a save file of its own, commands on its input.</summary>
public class Player
{
	public readonly string PrefsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
	public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
	public string Errors = string.Empty;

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

	/// <summary>Boots to the title, runs the commands, and returns what the host printed.</summary>
	public string Play(params string[] i_commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
		start.Environment["PLAYERPREFS_FILE"] = PrefsFile;
		foreach(var s in Settings) start.Environment[s.Key] = s.Value;
		using Process host = Process.Start(start);
		Task<string> errors = host.StandardError.ReadToEndAsync();
		Task<string> output = host.StandardOutput.ReadToEndAsync();
		host.StandardInput.WriteLine("wait 9");
		foreach(string c in i_commands) host.StandardInput.WriteLine(c);
		host.StandardInput.Close();
		Assert.True(host.WaitForExit(120000), "the host did not end");
		Errors = errors.Result;
		return output.Result;
	}

	/// <summary>The last screen that show printed.</summary>
	public static string LastScreen(string i_output)
	{
		return i_output.Substring(i_output.LastIndexOf("scene "));
	}
}
