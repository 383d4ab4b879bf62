/*
 * Checks the start sequence through HostRun.Play: first the splash dumps, then importing an old
 * Cocos2dx shared-prefs XML into the game's prefs. The import test writes that file under
 * /data/data/<identifier>/shared_prefs/ and passes the identifier to Play. The GUID keeps runs
 * apart, and the finally block removes the folder.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The start through the host: the splash, the old save import and the menu.</summary>
public class StartTests
{
    private static int Count(string text, string part)
    {
        // Regex.Escape makes characters such as '.' and '[' match literally.
        return Regex.Matches(text, Regex.Escape(part)).Count;
    }

    [Fact]
    public void SplashShowsTheLogoThenOpensTheMenu()
    {
        // The logo shows in the first dump only and DebugPref in the first two; the home screen
        // appears only at 4.1 seconds.
        string output = HostRun.Play(HostRun.NewPrefs(), "screen; wait 3.1; screen; wait 1; screen");
        Assert.Equal(1, Count(output, "Splash/LogoScreen"));
        Assert.Equal(2, Count(output, "Splash/DebugPref"));
        Assert.Equal(1, Count(output, "Menu/HomeScreen\n"));
    }

    [Fact]
    public void OldSaveIsImportedOnceAndAMissingOneStillReachesTheMenu()
    {
        string identifier = "test.cricket.import" + Guid.NewGuid().ToString("N");
        string folder = "/data/data/" + identifier + "/shared_prefs/";
        Directory.CreateDirectory(folder);
        // Covers string, int, boolean and float entries; the boolean false is expected to arrive
        // as 0.
        File.WriteAllText(folder + "Cocos2dxPrefsFile.xml", "<?xml version='1.0' encoding='utf-8' standalone='yes' ?>\n<map>\n"
            + "<string name=\"player\">Sam</string>\n<int name=\"data_4\" value=\"1\" />\n<boolean name=\"music\" value=\"false\" />\n<float name=\"speed\" value=\"1.5\" />\n</map>\n");
        try
        {
            string prefs = HostRun.NewPrefs();
            string output = HostRun.Play(prefs, "wait 0.1; screen", identifier: identifier);
            Assert.Contains("Sucessfully Applied", output);
            Assert.Equal("1", HostRun.Pref(prefs, "data_4"));
            Assert.Equal("0", HostRun.Pref(prefs, "music"));
            Assert.Equal("1.5", HostRun.Pref(prefs, "speed"));
            Assert.Equal("Sam", HostRun.Pref(prefs, "player"));

            // With a changed file, the second run must not import again, so data_4 keeps the 1
            // from the first import.
            File.WriteAllText(folder + "Cocos2dxPrefsFile.xml", "<map><int name=\"data_4\" value=\"0\" /></map>");
            output = HostRun.Play(prefs, "wait 0.1; screen", identifier: identifier);
            Assert.Contains("Splash/DebugPref \"Old data already applied\"", output);
            Assert.Equal("1", HostRun.Pref(prefs, "data_4"));
        }
        finally
        {
            Directory.Delete("/data/data/" + identifier, true);
        }

        // With the folder deleted, the import logs a native error for the path, yet the menu still
        // appears.
        string missing = HostRun.Play(HostRun.NewPrefs(), "wait 0.1; screen; wait 4.5; screen", identifier: identifier);
        Assert.Contains("ERROR: Native Exception for path = " + folder + "Cocos2dxPrefsFile.xml", missing);
        Assert.Contains("Menu/HomeScreen\n", missing);
    }
}
