using System;
using System.Diagnostics;

namespace Core.Client
{
    /// <summary>
    /// Base of the client-side objects: gives them the client's DevX and ClientMain, and logs
    /// through DevX with the object as context.
    /// </summary>
    public class ClientObj
    {
        /// <summary>
        /// Made on first use, so it exists before BaseObjX.InitStaticEarly checks it.
        /// </summary>
        public static DevX Dev { get; set; } = new DevX();

        public static ClientMain ClientMain { get; set; }

        public virtual object TraceContext
        {
            get { return this; }
        }

        [Conditional("ASSERT_ON")]
        public static void Assert(bool condition)
        {
            if (!condition)
                throw new Exception("assert");
        }

        [Conditional("ASSERT_ON")]
        public static void Assert(object objNotNull)
        {
            if (objNotNull == null)
                throw new NullReferenceException();
        }

        [Conditional("LOG_TRACE")]
        public void Trace(string message)
        {
            Dev.Trace(TraceContext, message);
        }

        [Conditional("LOG_TRACE")]
        public void Trace(string format, params object[] args)
        {
            Dev.Trace(TraceContext, string.Format(format, args));
        }

        public void Error(string message)
        {
            Dev.Error(TraceContext, message);
        }

        public void Error(string format, params object[] args)
        {
            Dev.Error(TraceContext, string.Format(format, args));
        }

        public void FatalError(string message)
        {
            Dev.FatalError(TraceContext, message);
        }
    }
}
