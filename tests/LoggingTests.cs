/*
 * Exercises the game's file logger, both as GameManager installs it and as built directly, writing
 * into a fresh temp folder per test that the engine uses as its data path. ReadAll reads a
 * logger's records back through its callback and unzips them when gzip output is asked for.
 * Dispose resets the engine and the static Logs, so no installed logger carries into the next
 * test.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using PrideRen.LoggingModule.ElmenexLogging;
using UnityEngine;
using Xunit;

public class LoggingTests : IDisposable
{
    /// <summary>
    /// A new folder for each test instance keeps the log files of separate tests apart.
    /// </summary>
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "logging-" + Guid.NewGuid().ToString("N"));

    public LoggingTests()
    {
        Engine.Reset();
        Engine.DataPath = _folder;
    }

    public void Dispose()
    {
        Engine.Reset();
        Logs.Dispose();
    }

    private static string ReadAll(ElmenexLogger logger, bool zipped, int depth = -1)
    {
        byte[] read = null;
        // Read must return true, and its callback then holds raw or gzip bytes. A depth of -1, the
        // default here, reads the rotated files too; 0 reads only the current file, as the
        // rotation test shows.
        Assert.True(logger.Read((ok, data) => read = data, depth, zipped));
        if (zipped)
        {
            using (var gzip = new GZipStream(new MemoryStream(read), CompressionMode.Decompress))
            using (var text = new StreamReader(gzip))
            {
                return text.ReadToEnd();
            }
        }
        return Encoding.UTF8.GetString(read);
    }

    [Fact]
    public void StartInstallsTheLoggerAndForwardsEngineMessages()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        Engine.Step();
        Debug.LogWarning("engine says hello");
        Logs.Add("game says hello", LoggerLevel.INFO);
        // Resetting the engine before reading tears the logger down, as the IsInitiated check
        // confirms.
        Engine.Reset();

        string log = File.ReadAllText(Path.Combine(_folder, "Logs", "logger.log"));
        Assert.Contains("[UNITY_WARNING] engine says hello", log);
        Assert.Contains("[INFO] game says hello", log);
        Assert.False(Logs.IsInitiated);
    }

    [Fact]
    public void ALoggerStartedAgainWritesEachEngineMessageOnce()
    {
        var first = new GameObject("GameManager").AddComponent<GameManager>();
        Engine.Step();
        // Destroying the first manager and starting a second must not leave two forwarders of
        // engine messages.
        UnityEngine.Object.Destroy(first.gameObject);
        Engine.Step();
        new GameObject("GameManager").AddComponent<GameManager>();
        Engine.Step();
        Debug.LogWarning("engine says hello");
        Engine.Reset();

        string log = File.ReadAllText(Path.Combine(_folder, "Logs", "logger.log"));
        Assert.Single(Regex.Matches(log, "engine says hello"));
    }

    [Fact]
    public void FileLoggerReadsBackWhatItWroteAcrossRotations()
    {
        string file = Path.Combine(_folder, "rotating.log");
        var logger = new ElmenexLogger(file, 2, 1, 1000, 1000, 1, false, null);
        Assert.True(logger.Init());
        // While one logger is installed, installing another fails.
        Assert.False(Logs.InternalInit(new ElmenexLogger(file + "2", 1, 1, 1, 1, 1, false, null)));

        Logs.Add("first", new string('x', 1500), LoggerLevel.WARNING);
        Logs.Add("second", LoggerLevel.ERROR);

        // Writing the long record rotates the log, which leaves a .1 file beside it.
        Assert.True(File.Exists(file + ".1"));
        string all = ReadAll(logger, true);
        Assert.True(all.IndexOf("[WARNING] first") < all.IndexOf("[ERROR] second"));
        Assert.Contains(new string('x', 1024) + Environment.NewLine, all);
        // Depth 0 reads only the current file, which no longer holds the rotated first record.
        Assert.DoesNotContain("first", ReadAll(logger, false, 0));

        logger.Dispose();
        // A disposed logger refuses reads and uninstalls itself from Logs.
        Assert.False(logger.Read((ok, data) => { }));
        Assert.False(Logs.IsInitiated);
    }

    [Fact]
    public void LevelFilterDropsLessSevereRecords()
    {
        string file = Path.Combine(_folder, "filtered.log");
        var logger = new ElmenexLogger(file, 1, 100, 0, 1, 1, false, null);
        logger.Init();
        Logs.LevelFilter = LoggerLevel.WARNING.Value;
        try
        {
            Logs.Add("kept", LoggerLevel.ERROR);
            Logs.AddFormat("dropped {0}", LoggerLevel.INFO, 1);
        }
        finally
        {
            // LevelFilter is static, so the finally block puts back the value the other tests run
            // with, even if Add throws.
            Logs.LevelFilter = ulong.MaxValue;
            logger.Dispose();
        }
        string log = File.ReadAllText(file);
        Assert.Contains("kept", log);
        Assert.DoesNotContain("dropped", log);
    }
}
