/*
 * Provides one process-wide logger that writes text to the console, to an appended log file, or to
 * both. Create must run once before Logger is read, and a second call throws. Log is static and
 * reads the shared writer directly, so before Create or after disposal it falls back to the
 * console. Dispose closes the file and also runs at process exit.
 */
namespace Common;

using System;
using System.IO;

internal class LogUtils : IDisposable
{
    /// <summary>
    /// Volatile because Create reads it outside the lock.
    /// </summary>
    private static volatile LogUtils _instance = null;
    private static object _lock = new object();
    /// <summary>
    /// Static and shared by Log and the instance; null means there is no file output.
    /// </summary>
    private static StreamWriter _sw;
    private bool _disposed = false;

    /// <summary>
    /// Bit flags: LogAll is 3, with both bits set.
    /// </summary>
    public enum LogOptions { Console = 1, LogFile = 2, LogAll = Console | LogFile }

    private LogUtils()
    {
    }

    private LogUtils(string logFilePath)
    {
        if (logFilePath != null)
        {
            try
            {
                if (File.Exists(logFilePath))
                {
                    var f = new FileInfo(logFilePath);
                    var f_len = f.Length;
                    // The limit is 50 * 1024 * 1024 = 52,428,800 bytes; a larger existing file is
                    // deleted, so logging starts a new file instead of appending.
                    if (f_len > 50 * 1024 * 1024)
                    {
                        Console.WriteLine("Remove old logfile: " + logFilePath + " since its size if larger than 50 MB");
                        File.Delete(logFilePath);
                    }
                }
                _sw = File.AppendText(logFilePath);
                // Each line reaches the file at once, so it is kept even if Dispose never runs.
                _sw.AutoFlush = true;
                AppDomain.CurrentDomain.ProcessExit += OnProcessExit;
            }
            catch (Exception e)
            {
                // Any failure here leaves _sw null, so Log writes to the console instead.
                Console.WriteLine(e.Message);
            }
        }
    }

    public static LogUtils Logger
    {
        get
        {
            if (_instance == null)
            {
                throw new Exception("LogUtils not created");
            }
            return _instance;
        }
    }

    public static void Create(string logFilePath)
    {
        if (_instance != null)
        {
            throw new Exception("LogUtils already created");
        }
        if (_instance == null)
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new LogUtils(logFilePath);
                }
            }
        }
    }

    public static void Log(LogOptions logOptions, string text)
    {
        var dt = DateTime.Now;
        // Without a file writer, text goes to the console even when only LogFile was requested.
        if ((logOptions.HasFlag(LogOptions.Console) || _sw == null))
        {
            Console.WriteLine(text);
        }
        if ((logOptions.HasFlag(LogOptions.LogFile) && _sw != null))
        {
            _sw.WriteLine($"[{dt: yyyy-MM-dd HH:mm:ss fff}] {text}");
        }
    }

    private void OnProcessExit(object sender, EventArgs e)
    {
        Dispose();
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (_disposed)
            return;

        // Checked again under the lock so concurrent calls close the writer only once.
        lock (_lock)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                if (_sw != null)
                {
                    _sw.Close();
                    // Clearing the static writer sends later Log calls to the console.
                    _sw = null;
                }
            }
            _disposed = true;
        }
    }
}
