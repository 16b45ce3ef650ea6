using System;
using System.Diagnostics;
using System.IO;

/// <summary>Runs the host as a player starts it: a fresh process, typed commands, a prefs file of its own.</summary>
public sealed class HostRun : IDisposable
{
	public readonly string PrefsFile = Path.GetTempFileName();

	public HostRun(params string[] prefs) { File.WriteAllLines(PrefsFile, prefs); }

	/// <summary>The host's own knobs, e.g. WAVE_ENEMY (every wave of the level holds only that enemy).</summary>
	public readonly System.Collections.Generic.Dictionary<string, string> Env = new System.Collections.Generic.Dictionary<string, string>();

	/// <summary>Everything the host printed for these commands; the first scene is FirstScreen unless named.</summary>
	public string Run(string commands, string scene = null, string lang = "en_US.UTF-8")
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "host.dll") + (scene == null ? "" : " " + scene))
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
		};
		start.Environment["PLAYERPREFS_FILE"] = PrefsFile;
		start.Environment["LANG"] = lang;
		start.Environment["RANDOM_SEED"] = "1";
		foreach (var knob in Env) start.Environment[knob.Key] = knob.Value;
		using (Process p = Process.Start(start))
		{
			p.ErrorDataReceived += (s, e) => { };
			p.BeginErrorReadLine();
			p.StandardInput.Write(commands.Replace(";", "\n") + "\nquit\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	public string Prefs { get { return File.ReadAllText(PrefsFile); } }

	public void Dispose() { File.Delete(PrefsFile); }
}
