// Runs the built game as a user does: typed commands in, printed output read back.
using System;
using System.Diagnostics;
using System.IO;

static class GameRun
{
    /// <summary>
    /// Each call makes a new, empty directory under the system temp path, named with a GUID, so
    /// runs never share saves unless a caller passes the same directory to several Run calls.
    /// </summary>
    public static string NewDataDir()
    {
        var dir = Path.Combine(Path.GetTempPath(), "fishgame-" + Guid.NewGuid().ToString("n"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// Every "; " in commands becomes a newline, so each command is one input line; closing stdin
    /// afterwards marks the end of input.
    /// </summary>
    public static string Run(string commands, string dataDir = null, string frameRate = null, bool paced = false)
    {
        dataDir = dataDir ?? NewDataDir();
        var psi = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "FishGame.dll") + "\"")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
            WorkingDirectory = dataDir, UseShellExecute = false,
        };
        psi.Environment["PERSISTENT_DATA_PATH"] = dataDir;
        psi.Environment["RANDOM_SEED"] = "7";
        if (frameRate != null) psi.Environment["FRAME_RATE"] = frameRate;
        if (!paced) psi.Environment["UNPACED"] = "1";
        using (var p = Process.Start(psi))
        {
            // Stderr is read in the background while stdout is read to the end, so a full error
            // pipe cannot stall the game; its text follows stdout in the returned string.
            var err = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
            p.StandardInput.Close();
            var output = p.StandardOutput.ReadToEnd();
            if (!p.WaitForExit(120000)) p.Kill();
            return output + err.Result;
        }
    }

    public const string ToTaskView = "click StartBtn; click Level1; wait 1.5; click JumpBtn; wait 0.5";
    public const string StartLevel = ToTaskView + "; click TaskView(Clone)/StartBtn; wait 1";
    public const string EatAndFinish = StartLevel + "; drag JoyStick 100 0; wait 1; drop JoyStick; wait 3";
}
