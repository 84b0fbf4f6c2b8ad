/*
 * Gathers developer diagnostics on the server thread and forwards them to clients through
 * Server.SendDevMsg. Watched values and debug lines are kept as entries with an expiry time and a
 * dirty flag. Watch and Line update an entry, while Update drops expired entries and sends dirty
 * ones, no more than once every 0.1 seconds per entry. The same path measures and reports frames
 * per second while ShowFps is on. Logging calls pass through to Log, and methods marked
 * Conditional vanish from callers built without their symbol. Server must be assigned, as
 * NetServer.OnServerThreadStart does, before anything is sent.
 */
using Core.Net;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Core.Server
{
	public class Dev
	{
        /// <summary>
        /// Server-thread exclusive singleton.
        /// </summary>
        [ThreadStatic] public static Dev Instance;
        public NetServer Server;
        /// <summary>
        /// Earliest time the next watch pass may run. Each pass moves it forward by updateRate.
        /// </summary>
        float timeNextUpdate;

        /// <summary>
        /// Seconds between sends of one entry and between watch passes. Twice this value is the
        /// expiry drift that forces an unchanged entry to be resent.
        /// </summary>
        const float updateRate = 0.1f;
        const float thicknessDefault = 10f;
        const float timeDefault = 5f;

        List<Entry> variables = new List<Entry>();
        /// <summary>
        /// -1 means FPS measurement is off. Otherwise it holds the frames counted since the last
        /// measurement.
        /// </summary>
        int countFrames = -1;
        List<LineEntry> lines = new List<LineEntry>();

        public Log Log { get; private set; }

        public Dev()
        {
            // We create the static Log instance for everyone.
            this.Log = new Log(
                100,
                Core.Log.PrimaryInstance == null     // Comment out if you're having trouble determining for which thread Core.Log was set.
                );

            // Instance is ThreadStatic, so each thread may have one Dev, and creating a second on
            // the same thread throws.
            if (Instance != null)
                throw new Exception("initialization error");
            Instance = this;
        }

        public float Now
        {
            // Seconds since ServerMain started, read from its Stopwatch.
            get { return ServerMain.Instance.Now; }
        }

        #region Condition-activated message display

        float timeFpsStart;
        float fpsLast;

        /// <summary>
        /// With ASSERT_ON undefined, calls to this method and their argument expressions are
        /// removed at compile time.
        /// </summary>
        [Conditional("ASSERT_ON")]
        public void Assert(bool condition)
        {
            if (!condition)
                throw new Exception("assert");
        }

        [Conditional("ASSERT_ON")]
        public void Assert(object objNotNull)
        {
            if (objNotNull == null)
                throw new NullReferenceException();
        }

        public void NotImpl()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Text and Watch without a value make the same call: the name shows with an empty value
        /// for five seconds.
        /// </summary>
        [Conditional("DEBUG_HUD")]
        public void Text(string variable)
        {
            Watch(variable, null, timeDefault);
        }

        [Conditional("DEBUG_HUD")]
        public void Watch(string variable)
        {
            Watch(variable, null, timeDefault);
        }

        [Conditional("DEBUG_HUD")]
        public void Text(string variable, float secondsExpires)
        {
            Watch(variable, null, secondsExpires);
        }

        [Conditional("DEBUG_HUD")]
        public void Watch(string variable, object value)
        {
            Watch(variable, value, timeDefault);
        }

        [Conditional("DEBUG_HUD")]
        public void Watch(string variable, object value, float secondsExpires)
        {
            bool newEntry = false;
            // Entries are keyed by name, so a later call with the same name updates the existing
            // entry instead of adding one.
            Entry entry = variables.Find(i => i.Variable.CompareTo(variable) == 0);
            if (entry == null)
            {
                newEntry = true;
                entry = new Entry();
            }

            // The value is compared by reference, so a boxed number counts as changed on every
            // call even if it is equal.
            // A change still waiting for its send stays dirty.
            entry.Dirty = entry.Dirty || newEntry || entry.Variable != variable || entry.ValueDisplayed != value;
            entry.Variable = variable;
            entry.ValueDisplayed = value;

            float timeExpires = Now + secondsExpires;
            if (entry.Dirty)
            {
                entry.TimeExpires = timeExpires;
            }
            else if (Math.Abs(entry.TimeExpires - (Now + secondsExpires)) >= updateRate * 2.0f)
            {
                // An unchanged watch is resent only when its expiry would move by 0.2 seconds or
                // more. For example, called each frame with a 5-second lifetime it gets
                // TimeExpires = t+5. A call at t+0.2 computes t+5.2, the gap reaches 0.2, and the
                // expiry is refreshed and marked for sending.
                entry.TimeExpires = timeExpires;
                entry.Dirty = true;
            }

            if (newEntry)
            {
                variables.Add(entry);
            }

            // Lets the watch go out in this same call if a pass is due, instead of waiting for the
            // next Update.
            UpdateWatches();
        }

        public void Update()
        {
            //#20130902: optimization: don't consume CPU if there's no dev messages being shown to client.
            if (this.countFrames != -1)
                this.countFrames++;
            // Watches go before lines, and each step sends only entries that are dirty and due.
            UpdateWatches();
            UpdateLines();
        }

        void UpdateWatches()
        {
            //#20130902: optimization: don't consume CPU if there's no dev messages being shown to client.
            if (variables.Count > 0 || this.countFrames != -1)
            {
                float now = Now;
                // The whole pass runs at most once per updateRate.
                if (now >= timeNextUpdate)
                {
                    // This is advanced before UpdateFpsDisplay, whose Watch call re-enters this
                    // method. The re-entry finds no pass due and returns, so the FPS entry is
                    // added before the loop below and not during it.
                    timeNextUpdate = now + updateRate;

                    UpdateFpsDisplay();

                    // Entries are dropped once Now passes TimeExpires, and no message is sent for
                    // the removal.
                    variables.RemoveAll(i => now > i.TimeExpires);

                    foreach (Entry entry in variables)
                    {
                        // LastUpdate starts at 0, so an entry's first send waits until Now exceeds
                        // 0.1. After that, sends of one entry are more than 0.1 seconds apart.
                        if (entry.Dirty && now - entry.LastUpdate > updateRate)
                        {
                            entry.Dirty = false;
                            entry.LastUpdate = now;
                            // A null value goes out as an empty string. The lifetime sent is the
                            // time remaining, not the original length.
                            string valueText = entry.ValueDisplayed != null ? entry.ValueDisplayed.ToString() : string.Empty;
                            this.Server.SendDevMsg(DevMsgs.Watch, entry.Variable.ToString(), valueText, entry.TimeExpires - now);
                        }
                    }
                }
            }
        }

        public bool ShowFps
        {
            get
            {
                return this.countFrames != -1;
            }
            set
            {
                // Turning FPS on while it is already on keeps the running measurement, and turning
                // it off discards it.
                if (!value)
                    this.countFrames = -1;
                else if (this.countFrames == -1)
                {
                    this.countFrames = 0;
                    this.timeFpsStart = Now;
                    this.fpsLast = -1;
                }
            }
        }

        void UpdateFpsDisplay()
        {
            // Covers both FPS being off (-1) and a fresh start with no frames counted yet.
            if (this.countFrames <= 0)
                return; 
            const int sufficientOperationsCertitude = 30;
            // Waits for 30 frames before measuring; at 60 frames per second that is about half a
            // second.
            if (this.countFrames < sufficientOperationsCertitude)
                return;
            float now = this.Now;
            float deltaTime = now - this.timeFpsStart;
            // deltaTime runs from the previous measurement, or from the moment ShowFps was turned
            // on.
            float fpsThisMeasurement = this.countFrames / deltaTime;

            // Display feedback on the previous fps reading, so the user 
            // gets some impression of the effect of the last code change they made before making another.
            if (fpsLast == -1)
                fpsLast = fpsThisMeasurement;
            else
                // Also provide an averaged readout, to ease the experience during debugging.
                fpsLast = fpsLast * 0.6f + fpsThisMeasurement * 0.4f;

            // Example of the smoothing: a previous 50 and a new 60 give 50*0.6 + 60*0.4 = 54. The
            // FPS watch lives for one second, so it vanishes soon after measurements stop.
            Watch("FPS", Num.Round(fpsLast), 1.0f);
            timeFpsStart = now;
            countFrames = 0;
        }

        [Conditional("DEBUG_LINES")]
        public void Point(Pos point)
        {
            // A point is drawn as a zero-length line, so it shares the line entries and their key.
            Line(point, point, DevColor.Yellow, timeDefault, thicknessDefault);
        }

        [Conditional("DEBUG_LINES")]
        public void Point(Pos point, float secondsExpires)
        {
            Line(point, point, DevColor.Yellow, secondsExpires, thicknessDefault);
        }

        [Conditional("DEBUG_LINES")]
        public void Point(Pos point, DevColor color, float secondsExpires, float thicknessPixels)
        {
            Line(point, point, color, secondsExpires, thicknessPixels);
        }

        [Conditional("DEBUG_LINES")]
        public void Line(Pos start, Pos end)
        {
            Line(start, end, DevColor.Yellow, timeDefault, thicknessDefault);
        }

        [Conditional("DEBUG_LINES")]
        public void Line(Pos start, Pos end, DevColor color)
        {
            Line(start, end, color, timeDefault, thicknessDefault);
        }

        [Conditional("DEBUG_LINES")]
        public void Line(Pos start, Pos end, float secondsExpires)
        {
            Line(start, end, DevColor.Yellow, secondsExpires, thicknessDefault);
        }

        [Conditional("DEBUG_LINES")]
        public void Line(Pos start, Pos end, DevColor color, float secondsExpires)
        {
            Line(start, end, color, secondsExpires, thicknessDefault);
        }

        [Conditional("DEBUG_LINES")]
        public void Line(Pos start, Pos end, DevColor color, float secondsExpires, float thicknessPixels) 
        {
            bool newEntry = false;
            // Lines are keyed by their two end points, so drawing the same segment again updates
            // one entry's color, thickness and expiry.
            LineEntry entry = lines.Find(i => i.Start == start && i.End == end);
            if (entry == null)
            {
                newEntry = true;
                entry = new LineEntry();
            }

            entry.Dirty = entry.Dirty || newEntry || entry.Start != start || entry.End != end || entry.Thickness != thicknessPixels || entry.Color != color;
            entry.Start = start;
            entry.End = end;
            entry.Color = color;
            entry.Thickness = thicknessPixels;

            // Unlike a watch, a line's expiry only grows. A repeated call with a shorter time
            // keeps the later expiry.
            float timeExpires = Math.Max(entry.TimeExpires, Now + secondsExpires);
            if (entry.Dirty)
            {
                entry.TimeExpires = timeExpires;
            }
            else if (Math.Abs(entry.TimeExpires - (Now + secondsExpires)) >= updateRate * 2.0f)
            {
                entry.TimeExpires = timeExpires;
                entry.Dirty = true;
            }

            if (newEntry)
            {
                lines.Add(entry);
            }

            UpdateLines();
        }

        public void UpdateLines()
        {
            // Runs on every Update with no pass throttle of its own; each line is throttled
            // through its LastUpdate.
            if (lines.Count > 0)
            {
                float now = Now;
                // Walks backward so that RemoveAt doesn't shift entries not yet visited.
                for (int i = lines.Count - 1; i >= 0; i--)
                {
                    LineEntry entry = lines[i];
                    if (now > entry.TimeExpires)
                    {
                        lines.RemoveAt(i);
                        continue;
                    }

                    if (entry.Dirty && now - entry.LastUpdate > updateRate)
                    {
                        entry.Dirty = false;
                        entry.LastUpdate = now;
                        // The color is sent as its int value.
                        this.Server.SendDevMsg(DevMsgs.Line, entry.Start, entry.End, (int)entry.Color, entry.Thickness, entry.TimeExpires - now);
                    }
                }
            }
        }

        /// <summary>
        /// Only logs at error level and neither throws nor stops anything. ServerObj.FatalError
        /// throws after calling this.
        /// </summary>
        public void FatalError(object context, string msg)
        {
            //#20130903: 1. The log system is now capable of determining for itself which thread its running on,
            //                so you no longer need thread-agnostic calls like this loadLog().
            //            2. Code that does thread-independent logging should not call Environment.Exit() directly,
            //                since it can pull the floor out from under other threads, preventing them from flushing their data, 
            //                reporting an error, or completing a lengthy shutdown procedure.
            this.Log.Error(context, msg);
        }

        public void FatalError(object context, string format, params object[] args)
        {
            FatalError(context, string.Format(format, args));
        }

        public void Trace(object context, string format, params object[] args)
        {
            Trace(context, string.Format(format, args));
        }

        public void Trace(object context, string message)
        {
            this.Log.Trace(context, message);
        }

        public void Error(object context, string format, params object[] args)
        {
            Error(context, string.Format(format, args));
        }

        public void Error(object context, string message)
        {
            this.Log.Error(context, message);
        }
        #endregion

        /// <summary>
        /// Per-watch state: Dirty means a change is waiting to be sent, and LastUpdate is the time
        /// of the last send.
        /// </summary>
        class Entry
        {
            public string Variable;
            public object ValueDisplayed;
            public float TimeExpires;
            public bool Dirty;
            public float LastUpdate;
        }

        /// <summary>
        /// Same scheme as Entry, keyed by Start and End.
        /// </summary>
        class LineEntry
        {
            public Pos Start;
            public Pos End;
            public float Thickness;
            public float TimeExpires;
            public DevColor Color;
            public bool Dirty;
            public float LastUpdate;
        }
    }
}
