using System;
using System.Linq;
using System.Diagnostics;

namespace Core.Server
{
	/// <summary>
	/// Base class that gives subclasses the per-thread Dev and ServerMain. Both are null on any
	/// thread that has not called InitStatic.
	/// </summary>
	public class ServerObj
    {
        /// <remarks>
        /// This "optional" non-hierarchical sharing mode is superior to a shared-memory calculation for ServerPlayer and ServerGame.
        /// But an obvious gotcha with this simple truly-global variable mechanism is that if you create more than one instance in your entire 
        /// program stack, whichever one runs the second time could silently fail writing to peeps that are meant to be shared! 
        /// </remarks>
        [ThreadStatic] public static Dev Dev;

        /// <summary>
        /// Another gotcha with ThreadStatic and InitStatic: You can only share this singleton 
        /// within ONE .NET application per thread. So this design choice prevents running parallel in-process servers per-thread of one role, 
        /// such as if you were to ask a unit test to run two server instances on the same machine simultaneously.
        /// </summary>
        [ThreadStatic] public static ServerMain ServerMain;

        // We prevent static constructor from auto-initializing something from its constructor, because Core 
        // wants to maintain its policy of only operating under explicit control.

        public ServerObj()
        {
        }

        // Let the program decide when to kickstart the staticly shared data.
        public static void InitStatic(ServerMain serverMain)
        {
            ServerObj.ServerMain = serverMain;

            // Calling it twice on one thread throws, but ServerMain has already been overwritten
            // by then.
            if (Dev != null)
                throw new Exception("init error");
            Dev = new Dev();
        }

        /// <summary>
        /// Passed to Dev as the log context. NetServer turns it into an id with GetTraceContext.
        /// </summary>
        protected virtual object TraceContext
        {
            get { return this; }
        }

        [Conditional("ASSERT_ON")]
        public static void Assert(object objNotNull)
        {
            ServerObj.Dev.Assert(objNotNull);
        }

        [Conditional("ASSERT_ON")]
        public static void Assert(bool condition)
        {
            ServerObj.Dev.Assert(condition);
        }

        /// <summary>
        /// Write a message in the error console.
        /// If built for DEBUG (with the right build symbols),
        /// you can see your message CC by the current name of the calling class, method, and line number.
        /// </summary>
        /// <param name="message">Human-readable message</param>
        [Conditional("LOG_TRACE")]
        public void Trace(string message)
        {
            ServerObj.Dev.Trace(this.TraceContext, message);
        }

        [Conditional("LOG_TRACE")]
        public void Trace(string format, params object[] args)
        {
            ServerObj.Dev.Trace(this.TraceContext, string.Format(format, args));
        }
        
        public void Error(string message)
        {
            ServerObj.Dev.Error(this.TraceContext, message);
        }

        public void Error(string format, params object[] args)
        {
            ServerObj.Dev.Error(this.TraceContext, string.Format(format, args));
        }

        /// <summary>
        /// Logs the message, then always throws it, so code after a call to this never runs.
        /// </summary>
        public void FatalError(string message)
        {
            ServerObj.Dev.FatalError(this.TraceContext, message);
            throw new Exception(message);
        }

        public void FatalError(string format, params object[] args)
        {
            FatalError(string.Format(format, args));
        }
    }
}
