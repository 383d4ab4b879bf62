using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The scripts keep static singletons, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the console host as a player does: a new process with its own prefs file and seed, the
/// typed commands on standard input; returns what it printed.
/// </summary>
public static class HostRun
{
    public static string NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    }

    public static string Play(string prefs, string commands, int seed = 7, string identifier = null)
    {
        var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        start.Environment["PLAYERPREFS_FILE"] = prefs;
        start.Environment["RANDOM_SEED"] = seed.ToString();
        start.Environment["APP_IDENTIFIER"] = identifier ?? "test.cricket." + Guid.NewGuid().ToString("N");
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            Assert.Equal(0, host.ExitCode);
            return output;
        }
    }

    /// <summary>Each screen printed, from a line naming the scene's first root up to the next.</summary>
    public static string[] Screens(string output, string root)
    {
        string[] parts = ("\n" + output).Split("\n" + root + "\n");
        return parts[1..];
    }

    /// <summary>Prefs saved before a start, one "key TAB int TAB value" line each.</summary>
    public static string PrefsWith(params (string key, int value)[] ints)
    {
        string prefs = NewPrefs();
        var text = new System.Text.StringBuilder();
        foreach (var entry in ints)
            text.Append(entry.key).Append("\tint\t").Append(entry.value).Append('\n');
        File.WriteAllText(prefs, text.ToString());
        return prefs;
    }

    /// <summary>The value saved under a key in the prefs file, or null.</summary>
    public static string Pref(string prefs, string key)
    {
        foreach (string line in File.ReadAllLines(prefs))
        {
            string[] parts = line.Split('\t');
            if (parts[0] == key)
                return parts[2];
        }
        return null;
    }
}
