using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start program as a player does: a new process, one command a line, and what it printed.
/// </summary>
static class Play
{
	public static string NewPrefs()
	{
		return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	}

	/// <summary>A prefs file as a device would hold it: key, kind (i, s), value.</summary>
	public static string Prefs(params string[] lines)
	{
		string path = NewPrefs();
		File.WriteAllLines(path, lines);
		return path;
	}

	public static string Run(params string[] commands)
	{
		return RunWith(NewPrefs(), commands);
	}

	public static string RunWith(string prefs, params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			WorkingDirectory = AppContext.BaseDirectory,
		};
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
		start.ArgumentList.Add("--prefs");
		start.ArgumentList.Add(prefs);
		using(Process host = Process.Start(start))
		{
			foreach(string command in commands)
				host.StandardInput.WriteLine(command);
			host.StandardInput.Close();
			string output = host.StandardOutput.ReadToEnd();
			host.WaitForExit();
			Assert.DoesNotContain("[Exception]", output);
			return output;
		}
	}

	/// <summary>What one command printed: from its echo up to the next command.</summary>
	public static string After(string output, string command)
	{
		int at = output.LastIndexOf("> " + command + "\n", StringComparison.Ordinal);
		Assert.True(at >= 0, "no output of " + command);
		int next = output.IndexOf("\n> ", at + 2, StringComparison.Ordinal);
		return next < 0 ? output.Substring(at) : output.Substring(at, next - at);
	}
}

/// <summary>For tests of the rules inside one process: an empty world on the stand-in engine.</summary>
static class World
{
	public static void Fresh()
	{
		Engine.Reset();
	}

	public static void Frames(int count)
	{
		for(int i = 0; i < count; i++)
			Engine.Step();
	}
}
