// Stand-in for BitFactory.Logging, which no package registry serves: the loggers the site creates
// (Logger, CompositeLogger, NullLogger, RollingFileLogger with its size strategy), called members only.
using System;
using System.Collections.Generic;
using System.IO;

namespace BitFactory.Logging
{
    /// <summary>A logger writes dated, leveled lines somewhere.</summary>
    public abstract class Logger
    {
        public void LogError(object message) { Log("Error", message); }
        public void LogWarning(object message) { Log("Warning", message); }
        public void LogStatus(object message) { Log("Status", message); }
        public void LogInfo(object message) { Log("Info", message); }

        protected void Log(string level, object message)
        {
            Write(string.Format("<{0}> [{1:yyyy-MM-dd HH:mm:ss}] {2}", level, DateTime.Now, message));
        }

        protected internal abstract void Write(string line);
    }

    /// <summary>Drops every line.</summary>
    public class NullLogger : Logger
    {
        protected internal override void Write(string line) { }
    }

    /// <summary>Hands every line on to each named logger.</summary>
    public class CompositeLogger : Logger
    {
        private readonly Dictionary<string, Logger> loggers = new Dictionary<string, Logger>();

        public void AddLogger(string name, Logger logger)
        {
            lock (loggers) loggers[name] = logger;
        }

        protected internal override void Write(string line)
        {
            lock (loggers)
                foreach (Logger logger in loggers.Values)
                    logger.Write(line);
        }
    }

    /// <summary>Appends to a file whose name holds {0}; when the file reaches the size, the next number is used.</summary>
    public class RollingFileLogger : Logger
    {
        public class RollOverSizeStrategy
        {
            private readonly string pathFormat;
            private readonly long maxSize;
            private int number;

            public RollOverSizeStrategy(string pathFormat, long maxSize)
            {
                this.pathFormat = pathFormat.Replace('\\', Path.DirectorySeparatorChar);
                this.maxSize = maxSize;
            }

            internal string CurrentPath()
            {
                string path = string.Format(pathFormat, number);
                while (File.Exists(path) && new FileInfo(path).Length >= maxSize)
                    path = string.Format(pathFormat, ++number);
                return path;
            }
        }

        private readonly RollOverSizeStrategy strategy;

        public RollingFileLogger(RollOverSizeStrategy strategy)
        {
            this.strategy = strategy;
        }

        protected internal override void Write(string line)
        {
            lock (strategy)
            {
                string path = strategy.CurrentPath();
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.AppendAllText(path, line + Environment.NewLine);
            }
        }
    }
}
