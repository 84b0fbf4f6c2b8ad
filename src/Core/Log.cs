using System;

namespace Core
{
    /// <summary>
    /// Raises OnLog for each entry. The primary log is per thread, so the client's DevX and the
    /// server thread's Dev each own one.
    /// </summary>
    public class Log
    {
        public enum Severity
        {
            Trace,
            Warning,
            Error,
        }

        public delegate void LogHandler(Severity severity, string message, object context);
        public event LogHandler OnLog;

        [ThreadStatic]
        static Log primaryInstance;

        /// <summary>
        /// Entries are handed on at once, so nothing is buffered up to capacity.
        /// </summary>
        public Log(int capacity, bool isPrimary)
        {
            if (isPrimary)
                primaryInstance = this;
        }

        /// <summary>
        /// This thread's primary log, or null before one is made on it; Dev tests for null to
        /// decide whether its log becomes the primary one.
        /// </summary>
        public static Log PrimaryInstance
        {
            get { return primaryInstance; }
        }

        public void Error(object context, string message)
        {
            Add(Severity.Error, message, context);
        }

        public void Error(string format, params object[] args)
        {
            Add(Severity.Error, Format(format, args), null);
        }

        public void Trace(object context, string message)
        {
            Add(Severity.Trace, message, context);
        }

        public void Warning(object context, string format, params object[] args)
        {
            Add(Severity.Warning, Format(format, args), context);
        }

        static string Format(string format, object[] args)
        {
            return (args != null && args.Length > 0) ? string.Format(format, args) : format;
        }

        void Add(Severity severity, string message, object context)
        {
            if (OnLog != null)
                OnLog(severity, message, context);
        }
    }
}
