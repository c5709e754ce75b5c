// Stand-in for the SmartLocalization package: one language file a language in Resources, named
// "Language.<code>.txt", one "KEY=value" a line ("\n" in a value is a line break).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SmartLocalization
{
	public class LanguageManager
	{
		const string DefaultLanguage = "en";
		static LanguageManager _instance;
		readonly Dictionary<string, string> _texts = new Dictionary<string, string>();
		string _language;

		public static LanguageManager Instance { get { return _instance ?? (_instance = new LanguageManager()); } }

		LanguageManager() { ChangeLanguage(DefaultLanguage); }

		static string FileOf(string i_code) { return Path.Combine(UnityEngine.Resources.Folder, "Language." + i_code + ".txt"); }

		/// <summary>The system's language where a language file exists for it, else the default one.</summary>
		public string GetSupportedSystemLanguageCode()
		{
			string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
			return File.Exists(FileOf(code)) ? code : DefaultLanguage;
		}

		public void ChangeLanguage(string i_code)
		{
			if(i_code == _language || !File.Exists(FileOf(i_code))) return;
			_language = i_code;
			_texts.Clear();
			foreach(string line in File.ReadAllLines(FileOf(i_code)))
			{
				int eq = line.IndexOf('=');
				if(eq > 0) _texts[line.Substring(0, eq)] = line.Substring(eq + 1).Replace("\\n", "\n");
			}
		}

		public string GetTextValue(string i_key)
		{
			string value;
			return i_key != null && _texts.TryGetValue(i_key, out value) ? value : null;
		}
	}
}
