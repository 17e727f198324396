/*
 * End-to-end tests for the launcher. Each test copies the built output into a fresh folder, starts
 * it under mono with optional base64 arguments, and polls the X window tree through xwininfo until
 * an expected window name appears or 30 seconds pass. Dispose kills the process and deletes the
 * copy, so every test starts clean. The cases cover a missing version file, upgrading an old
 * version key, running from the temp folder, and a refused login, both shown and silent.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// Runs the built bulk-messaging client as a process (started as 启动程序.exe, as the README does)
/// in a folder of its own, and reads its windows off the X display.
/// </summary>
public class AppStartTests : IDisposable
{
    static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
    /// <summary>
    /// Walks four levels up from the test output and reuses the test's configuration folder name;
    /// for example, tests/bin/Debug/net48 gives 002_QQGroupAppStart/bin/Debug/net48.
    /// </summary>
    static readonly string Built = Path.GetFullPath(Path.Combine(TestDir, "../../../../002_QQGroupAppStart/bin",
        Path.GetFileName(Path.GetDirectoryName(TestDir)), "net48"));
    // The program's temp folder, set for it so that the project may itself lie under /tmp.
    static readonly string TempDir = Path.Combine(TestDir, "tmp");
    /// <summary>
    /// The quotes are part of the match because xwininfo prints each window name in double quotes.
    /// </summary>
    const string LoginTitle = "\"群发平台2 - 用户登录\"";

    string dir;
    Process app;

    void Install(string parent)
    {
        dir = Path.Combine(parent, "app-" + Guid.NewGuid().ToString("N"));
        foreach (string file in Directory.GetFiles(Built, "*", SearchOption.AllDirectories))
        {
            // Relative paths are kept, so subfolders such as Data and Res land in the same place
            // under the copy.
            string target = Path.Combine(dir, file.Substring(Built.Length + 1));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target, true);
        }
        File.Copy(Path.Combine(Built, "QQGroupAppStart.exe"), Path.Combine(dir, "启动程序.exe"), true);
        Run("chmod", "+x \"" + Path.Combine(dir, "Res", "Regsver32.bat") + "\"");
    }

    void Start(string args)
    {
        var info = new ProcessStartInfo("mono", "启动程序.exe " + args) { WorkingDirectory = dir, UseShellExecute = false };
        // MONO_IOMAP=all makes mono match file paths regardless of case and accept backslashes.
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        info.EnvironmentVariables["TMPDIR"] = TempDir;
        app = Process.Start(info);
    }

    static string Run(string exe, string args)
    {
        var p = Process.Start(new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true });
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output;
    }

    static string Windows()
    {
        return Run("xwininfo", "-root -tree");
    }

    static bool WaitFor(Func<bool> condition)
    {
        // Polls every 200 ms for up to 30 seconds and reports whether the condition came true in
        // time.
        for (var until = DateTime.Now.AddSeconds(30); DateTime.Now < until; Thread.Sleep(200))
            if (condition()) return true;
        return false;
    }

    static string Base64(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
    }

    public void Dispose()
    {
        // The app may still be showing a dialog, so it is killed and waited for before its folder
        // is deleted.
        if (app != null && !app.HasExited) { app.Kill(); app.WaitForExit(); }
        if (dir != null) Directory.Delete(dir, true);
    }

    [Fact]
    public void NoVersionFileShowsTheMessageAndNoLogin()
    {
        Install(TestDir);
        File.Delete(Path.Combine(dir, "Data", "OEM2"));
        Start("");
        // The message about the missing file carries an "OK" button window; the app must keep
        // running and the login dialog must never appear.
        Assert.True(WaitFor(() => Windows().Contains("\"OK\"")));
        Assert.False(app.HasExited);
        Assert.DoesNotContain(LoginTitle, Windows());
    }

    [Fact]
    public void OldVersionFileGetsTheNewKeyWrittenToOem2()
    {
        Install(TestDir);
        File.Delete(Path.Combine(dir, "Data", "OEM2"));
        File.WriteAllText(Path.Combine(dir, "Data", "OEM"), "QG-OLD-0001");
        Start("");
        Assert.True(WaitFor(() => Windows().Contains(LoginTitle)));
        // The old key in Data\OEM must be replaced by its new key in Data\OEM2 before the login
        // dialog shows.
        Assert.Equal("QG2-0001", File.ReadAllText(Path.Combine(dir, "Data", "OEM2")));
    }

    [Fact]
    public void RunFromTheTempFolderStops()
    {
        // TempDir is also the program's TMPDIR, so installing here puts the program inside its own
        // temp folder.
        Install(TempDir);
        Start("");
        Assert.True(WaitFor(() => Windows().Contains("\"提示\"")));
        Assert.False(app.HasExited);
        Assert.DoesNotContain(LoginTitle, Windows());
    }

    [Fact]
    public void RefusedLoginInTheDialogSaysWhyAndKeepsTheMainWindowClosed()
    {
        Install(TestDir);
        // The argument is base64 of name, password and a flag, separated by commas. With flag 1
        // the login dialog opens prefilled, and the entered name then shows up as a window named
        // "user".
        Start(Base64("user,pwd,1"));
        Assert.True(WaitFor(() => Windows().Contains("\"user\"")));
        // Captures the absolute +x+y position printed at the end of the 登录 button's line; adding
        // 10 pixels makes the click land inside the button.
        var button = Regex.Match(Windows(), "\"登录\":.*\\s\\+(\\d+)\\+(\\d+)\\s*$", RegexOptions.Multiline);
        Run("xdotool", string.Format("mousemove {0} {1} click 1", int.Parse(button.Groups[1].Value) + 10, int.Parse(button.Groups[2].Value) + 10));
        Assert.True(WaitFor(() => Windows().Contains("\"提示\"")));
        Assert.Contains(LoginTitle, Windows());
        // The main window's entry is the bare title followed by a colon, unlike the login title,
        // so this checks that the main window never opened.
        Assert.DoesNotContain("\"群发平台2\":", Windows());
    }

    [Fact]
    public void SilentRefusedLoginEndsWithoutTheMainWindow()
    {
        Install(TestDir);
        Start(Base64("user,pwd,0"));
        // With flag 0 the refused login must end the process by itself within 30 seconds, with
        // exit code 0.
        Assert.True(app.WaitForExit(30000));
        Assert.Equal(0, app.ExitCode);
    }
}
