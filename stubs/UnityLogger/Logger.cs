// Replacement for the UnityLogger library: named loggers that write through Debug and drop
// messages below their level.
using UnityEngine;

namespace UnityLogger
{
    public enum LogLevel
    {
        Debug,
        Info,
        Error
    }

    public interface ILog
    {
        Color Color { get; set; }
        LogLevel Level { get; set; }
        void Info(string message);
        void Err(string message);
        void ErrF(string format, params object[] args);
    }

    public static class LogManager
    {
        public static ILog GetLogger(string name)
        {
            return new Logger { Name = name };
        }

        class Logger : ILog
        {
            public string Name;
            public Color Color { get; set; }
            public LogLevel Level { get; set; }

            public void Info(string message)
            {
                if (Level <= LogLevel.Info) UnityEngine.Debug.Log("[" + Name + "] " + message);
            }

            public void Err(string message)
            {
                UnityEngine.Debug.LogError("[" + Name + "] " + message);
            }

            public void ErrF(string format, params object[] args)
            {
                Err(string.Format(format, args));
            }
        }
    }
}
