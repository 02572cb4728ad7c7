/*
 * Writes log records as text lines to a file that rotates by size, and reads the files back on
 * request. Add builds the line outside the lock, then under _sync opens the file lazily, writes,
 * tracks the size, and flushes or rotates as needed. Read flushes the writer and joins the files
 * oldest first. The writer, counters and flags are shared state and are touched only under _sync.
 * Init must succeed before Logs routes records here. Dispose closes the file and removes this
 * logger from Logs when it is the active one.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace PrideRen.LoggingModule.ElmenexLogging
{
    /// <summary>
    /// Receives what <see cref="ElmenexLogger.Read"/> read: false and null when the log could not be read.
    /// </summary>
    public delegate void ReadTask(bool success, byte[] data);

    /// <summary>
    /// Turns one record into the text line written to the log file.
    /// </summary>
    public interface IRecordLineTransformer
    {
        string Transform(DateTime time, string title, string obj, LoggerLevel.Level level, StackTrace stackTrace);
    }

    /// <summary>
    /// A rotating file logger: records go to filePath, which moves to filePath.1 (and so on, keeping
    /// filesCount files) once it passes maxFileSizeKb. Writes are flushed every flushIntervalMs or
    /// every recordsPerFlush records; an object's text is cut at maxObjectKb.
    /// </summary>
    public class ElmenexLogger : ILogger, IModule
    {
        private readonly object _sync = new object();
        private readonly string _filePath;
        private readonly int _filesCount;
        private readonly long _maxFileSize;
        private readonly int _flushIntervalMs;
        private readonly int _recordsPerFlush;
        private readonly int _maxObjectLength;
        private readonly bool _echoToConsole;
        private readonly IRecordLineTransformer _transformer;

        private StreamWriter _writer;
        private int _unflushedRecords;
        private long _fileSize;
        private Stopwatch _sinceFlush = Stopwatch.StartNew();
        private bool _disposed;

        public ElmenexLogger(string filePath, int filesCount, int maxFileSizeKb, int flushIntervalMs, int recordsPerFlush, int maxObjectKb, bool echoToConsole, IRecordLineTransformer transformer)
        {
            _filePath = filePath;
            // At least one file is always kept. With filesCount 1, Rotate deletes the current file
            // itself (GetPath(0)), its move loop does not run, and Open starts an empty file.
            _filesCount = Math.Max(1, filesCount);
            // The long literal makes this a 64-bit multiply, so a large size such as 3,000,000 KB
            // does not overflow int.
            _maxFileSize = maxFileSizeKb * 1024L;
            _flushIntervalMs = flushIntervalMs;
            _recordsPerFlush = recordsPerFlush;
            // This limit counts characters, because Add cuts the text with Substring, so a 1 KB
            // limit keeps 1024 chars whatever their UTF-8 size.
            _maxObjectLength = maxObjectKb * 1024;
            _echoToConsole = echoToConsole;
            _transformer = transformer;
        }

        /// <summary>
        /// Opens the file and installs this logger as the active one in <see cref="Logs"/>.
        /// </summary>
        public bool Init()
        {
            lock (_sync)
            {
                // If the file cannot be opened, Init returns false and the logger is not installed
                // in Logs.
                if (_disposed || !Open())
                {
                    return false;
                }
            }
            // This call runs outside _sync. It returns false when a different logger is already
            // active.
            return Logs.InternalInit(this);
        }

        public void Add(string title, object obj, LoggerLevel.Level level, StackTrace stackTrace)
        {
            // The text is built and cut before taking the lock, so ToString and formatting do not
            // hold up other writers. The default format puts the object's text on its own line
            // after the title.
            string objText = obj == null ? null : obj.ToString();
            if (objText != null && objText.Length > _maxObjectLength)
            {
                objText = objText.Substring(0, _maxObjectLength);
            }
            string line = _transformer != null
                ? _transformer.Transform(DateTime.Now, title, objText, level, stackTrace)
                : string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, title, objText == null ? string.Empty : "\n" + objText);

            lock (_sync)
            {
                // Open also reopens the file when an earlier open or a reopen after Rotate failed.
                // If it still fails, the record is dropped without notice.
                if (_disposed || !Open())
                {
                    return;
                }
                if (_echoToConsole)
                {
                    Console.Out.WriteLine(line);
                }
                _writer.WriteLine(line);
                // The size is counted rather than read from the stream, starting from the file's
                // length at Open. For the line "abc" with a "\n" newline, this adds 3 + 1 = 4.
                _fileSize += _writer.Encoding.GetByteCount(line) + _writer.NewLine.Length;
                _unflushedRecords++;
                // Both triggers are checked only when a record arrives, so after a quiet period a
                // pending write waits for the next record before it is flushed.
                if (_unflushedRecords >= _recordsPerFlush || _sinceFlush.ElapsedMilliseconds >= _flushIntervalMs)
                {
                    Flush();
                }
                // Rotation happens only once the size strictly exceeds the limit. Disposing the
                // writer in Rotate writes out anything not yet flushed.
                if (_fileSize > _maxFileSize)
                {
                    Rotate();
                }
            }
        }

        /// <summary>
        /// Reads the current file and up to depth rotated ones (all of them for -1), oldest first,
        /// gzip-compressed when zipped, and hands the bytes to the callback.
        /// </summary>
        public bool Read(ReadTask callback, int depth = -1, bool zipped = true)
        {
            byte[] data;
            lock (_sync)
            {
                if (_disposed)
                {
                    return false;
                }
                // _writer is null when the file was never opened or a reopen failed, and Flush
                // needs a writer.
                if (_writer != null)
                {
                    Flush();
                }
                // depth counts rotated files beyond the current one. With 5 files, depth 0 reads 1
                // file, depth 2 reads 3, and -1 reads all 5.
                int files = depth < 0 ? _filesCount : Math.Min(depth + 1, _filesCount);
                try
                {
                    using (var all = new MemoryStream())
                    {
                        // Going from the highest index down puts the oldest file first. Files that
                        // do not exist are skipped.
                        for (int i = files - 1; i >= 0; i--)
                        {
                            string path = GetPath(i);
                            if (File.Exists(path))
                            {
                                // FileShare.ReadWrite is needed because the writer keeps the
                                // current file open for writing.
                                using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    file.CopyTo(all);
                                }
                            }
                        }
                        data = zipped ? Zip(all.ToArray()) : all.ToArray();
                    }
                }
                catch (IOException)
                {
                    // On failure the callback runs while _sync is still held. On success it runs
                    // after the lock is released.
                    callback(false, null);
                    return false;
                }
            }
            callback(true, data);
            return true;
        }

        public void Dispose()
        {
            lock (_sync)
            {
                // After this, Add and Read return at once and Init fails, because they all check
                // _disposed.
                if (_writer != null)
                {
                    _writer.Dispose();
                    _writer = null;
                }
                _disposed = true;
            }
            // Logs is cleared only when this logger is the active one, so disposing an inactive
            // logger leaves the active one in place.
            if (Logs.GetLogger == this)
            {
                Logs.Dispose();
            }
        }

        private bool Open()
        {
            // Open serves both the first open and every reopen. Callers hold _sync.
            if (_writer != null)
            {
                return true;
            }
            try
            {
                string folder = Path.GetDirectoryName(Path.GetFullPath(_filePath));
                Directory.CreateDirectory(folder);
                // Append mode keeps the text of earlier runs, and _fileSize starts from that
                // length, so the old content counts toward rotation.
                var stream = new FileStream(_filePath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                // UTF-8 without a byte order mark, so files joined by Read have no marks in the
                // middle.
                _writer = new StreamWriter(stream, new UTF8Encoding(false));
                _fileSize = stream.Length;
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private void Flush()
        {
            _writer.Flush();
            // Both flush triggers restart together, so the count and the interval are measured
            // from the same point.
            _unflushedRecords = 0;
            _sinceFlush.Restart();
        }

        private void Rotate()
        {
            // The writer must be closed before the current file can be moved. With 3 files, .2 is
            // deleted, .1 moves to .2, the base file moves to .1, and a new base file is opened.
            _writer.Dispose();
            _writer = null;
            File.Delete(GetPath(_filesCount - 1));
            for (int i = _filesCount - 2; i >= 0; i--)
            {
                if (File.Exists(GetPath(i)))
                {
                    File.Move(GetPath(i), GetPath(i + 1));
                }
            }
            // If this open fails, _writer stays null and the next Add retries.
            Open();
        }

        private string GetPath(int index)
        {
            // Index 0 is the base path itself; index 2 of "game.log" is "game.log.2".
            return index == 0 ? _filePath : _filePath + "." + index;
        }

        private static byte[] Zip(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                // The gzip stream is closed before ToArray so that its trailer is written into the
                // output.
                using (var gzip = new GZipStream(output, CompressionLevel.Optimal))
                {
                    gzip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }
    }
}
