/*
 * Tests for the static Debu logger. They call EnableLog, the log methods and Show, then read back
 * three outputs: the in-memory lines from GetLogger, the console text captured by Printed, and the
 * log file. Debu's state carries over from one test to the next. So most tests open a fresh temp
 * file through NewPath and check only the newest lines, read through Last or GetRange.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using TorvoLin;
using UnityEngine;
using Xunit;

// Debu's state is static: every test stays in this one class, so they run one at a time.
public class DebuTests
{
    /// <summary>
    /// Matches the start of each line: date as four/two/two digits, then time with colon-separated
    /// hours, minutes, seconds and three-digit milliseconds.
    /// </summary>
    const string Stamp = @"^\d{4}/\d{2}/\d{2} \d{2}:\d{2}:\d{2}:\d{3}";

    static string NewPath()
    {
        return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    }

    static string Last()
    {
        List<string> lines = Debu.GetLogger();
        // Throws on an empty list, so callers log at least one line first.
        return lines[lines.Count - 1];
    }

    static string Printed(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            // The console is restored in finally, so a throwing action does not leave later output
            // going into the StringWriter.
            Console.SetOut(old);
        }
        return printed.ToString();
    }

    [Fact]
    public void EnableLogMakesDebuTxtAnew()
    {
        // The same path that EnableLog with no arguments uses.
        string path = Application.persistentDataPath + "/Debu.txt";
        File.WriteAllText(path, "old\r\n");
        Debu.EnableLog();
        string[] lines = File.ReadAllLines(path);
        Assert.Single(lines);
        Assert.Matches(Stamp + " Log => Log Start Path: " + Regex.Escape(path) + "$", lines[0]);
    }

    [Fact]
    public void EnableLogNewPathEmptiesFileAndSamePathKeepsFlags()
    {
        string path = NewPath();
        File.WriteAllText(path, "old\r\n");
        Debu.EnableLog(true, true, path);
        // A second call on the same path logs "Already Started" and leaves logging on despite the
        // false flags, which is why "still" still reaches the file.
        Debu.EnableLog(false, false, path);
        Debu.Log("still");
        string[] lines = File.ReadAllLines(path);
        Assert.Equal(3, lines.Length);
        Assert.EndsWith(" Log => Log Start Path: " + path, lines[0]);
        Assert.EndsWith(" Log => Log Already Started Path: " + path, lines[1]);
        Assert.EndsWith(" Log => still", lines[2]);
    }

    [Fact]
    public void DisabledLogWritesNothingAnywhere()
    {
        string path = NewPath();
        Debu.EnableLog(false, true, path);
        List<string> before = Debu.GetLogger();
        string printed = Printed(() => { Debu.Log("a"); Debu.LogWarning("b"); Debu.LogError("c"); });
        Assert.Equal("", printed);
        Assert.Equal(before, Debu.GetLogger());
        Assert.Equal("", File.ReadAllText(path));
    }

    [Fact]
    public void SaveOffKeepsLinesInMemoryOnlyAndTurningItOnClearsThem()
    {
        string path = NewPath();
        Debu.EnableLog(true, false, path);
        Debu.Log("memory only");
        Assert.Equal("", File.ReadAllText(path));
        Assert.EndsWith(" Log => memory only", Last());
        // Turning saving on with a new path cuts memory back to the single start line. Doing it
        // again while already saving only appends, so the count becomes 2.
        Debu.EnableLog(true, true, NewPath());
        Assert.Single(Debu.GetLogger());
        Debu.EnableLog(true, true, NewPath());
        Assert.Equal(2, Debu.GetLogger().Count);
    }

    [Fact]
    public void LogLevelsStampOneLineForMemoryConsoleAndFile()
    {
        string path = NewPath();
        Debu.EnableLog(true, true, path);
        string printed = Printed(() => { Debu.Log("a", 1); Debu.LogWarning("b", 2); Debu.LogError("c", 3); });
        List<string> lines = Debu.GetLogger().GetRange(Debu.GetLogger().Count - 3, 3);
        Assert.Matches(Stamp + " Log => a 1$", lines[0]);
        Assert.Matches(Stamp + " Warning => b 2$", lines[1]);
        Assert.Matches(Stamp + " Error => c 3$", lines[2]);
        Assert.Equal(string.Join(Environment.NewLine, lines) + Environment.NewLine, printed);
        // The file is expected to use \r\n on every platform, while the console uses
        // Environment.NewLine.
        Assert.EndsWith("\r\n" + string.Join("\r\n", lines) + "\r\n", File.ReadAllText(path));
    }

    [Fact]
    public void GetLoggerReturnsCopyAndPast1001LinesDropsOldest500()
    {
        Debu.EnableLog(true, false, NewPath());
        // Starts from the current count, so lines left over from earlier tests still bring the
        // total to 1001.
        for (int i = Debu.GetLogger().Count; i < 1001; i++)
        {
            Debu.Log("line", i);
        }
        // Clearing the returned copy must leave Debu's own list intact.
        Debu.GetLogger().Clear();
        List<string> held = Debu.GetLogger();
        Assert.Equal(1001, held.Count);
        // Worked case: 1001 held lines, the oldest 500 dropped, leaves held[500..1000], which is
        // 501 lines, plus "next", for 502 in all.
        Debu.Log("next");
        List<string> after = Debu.GetLogger();
        Assert.Equal(502, after.Count);
        Assert.Equal(held.GetRange(500, 501), after.GetRange(0, 501));
        Assert.EndsWith(" Log => next", after[501]);
    }

    [Fact]
    public void ShowLogsTheSampleCallAsText()
    {
        Debu.EnableLog(true, true, NewPath());
        Debu.Show();
        // Verbatim string with doubled quotes. It is regex-escaped below because it holds brackets
        // and parentheses.
        string sample = @"Debu.Log(""数据["", 123, ""]已经存在"",""\n["", Application.loadedLevelName, ""] \n["", this, ""] \n["", System.Reflection.MethodBase.GetCurrentMethod().Name,""]"");";
        Assert.Matches(Stamp + " Log => " + Regex.Escape(sample) + "$", Last());
    }

    [Fact]
    public void GetUft8KeepsChineseText()
    {
        Assert.Equal("数据已经存在", Debu.get_uft8("数据已经存在"));
    }
}
