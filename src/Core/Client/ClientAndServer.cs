/*
 * Provides the client-side development tools (on-screen watch text, an FPS readout, debug lines
 * and point markers, log routing), an in-process game server, input handling that turns touches,
 * mouse presses and tilt into normalized screen-position events, and the abstract network client.
 * DevX keeps watch entries and line objects, each with an expiry time on ClientMain's clock, and
 * prunes them whenever it redraws. InProcessServer connects the client and server through two
 * OutboxLockers. Each update moves a side's own outbound bytes into its locker, copies the other
 * side's locker into its Inbox, and then processes the messages. The server runs on a background
 * thread, or on single-core machines from the client's update event. InputSystem.Update refreshes
 * the screen size before converting touch and tilt input, because every normalized position is
 * divided by that size.
 */
#define LOG_TRACE
#define LOG_ERRORS
#define DEBUG_LINES
#define DEBUG_HUD
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net.Sockets;
using UnityEngine;

namespace Core.Client
{
    /// <summary>
    /// Only one instance may exist; it is reachable through Instance. Its HUD output depends on
    /// OnNewScene having found a "DebugHud" object, and its expiry checks run only when Update,
    /// Watch or Line is called.
    /// </summary>
    public class DevX
    {
        /// <summary>
        /// One HUD line. A null ValueDisplayed shows only the Variable text. TimeExpires is
        /// measured on the same Now clock as the redraw check.
        /// </summary>
        private class Entry
        {
            public string Variable;
            public object ValueDisplayed;
            public float TimeExpires;
        }
		
        /// <summary>
        /// One debug line or point marker, found again by its exact Start/End pair. It owns a
        /// GameObject that UpdateLines destroys once TimeExpires has passed.
        /// </summary>
        private class LineEntry
        {
            public Vector3 Start;
            public Vector3 End;
            public float Thickness;
            public float TimeExpires;
            public GameObject Object;
            public LineRenderer Line;
        }

		/// <summary>
		/// The HUD is rebuilt at most once per 0.1 s of Now, so it redraws up to about 10 times a
		/// second at any frame rate.
		/// </summary>
		const float updateRate = 0.1f;

        public static DevX Instance;
		UITextList textlist;
		List<Entry> variables = new List<Entry>();
        Log log = new Log(100, true);

		/// <summary>
		/// Given in pixels. Line converts it to a fraction of the smaller screen dimension before
		/// applying it.
		/// </summary>
		const float thicknessDefault = 10;
		const float timeDefault = 5;
		float timeNextUpdate;
		/// <summary>
		/// A value of -1 means the FPS readout is off. Any other value is the number of frames
		/// counted since the last FPS sample.
		/// </summary>
		int countFrames = -1;
		float timeFpsStart;
		float fpsLast;
        List<LineEntry> lines = new List<LineEntry>();

        public DevX()
        {
            // A second construction throws, so Instance always refers to the first object created.
            if (Instance != null)
            {
                throw new Exception("initialization error");
            }

            Instance = this;
            log.OnLog += OnLog;
        }

        public float Now { get { return ClientMain.Instance.Now; } }

        /// <summary>
        /// Must run after each scene load, because the HUD list object belongs to the scene.
        /// Setting timeNextUpdate to Now makes the next UpdateWatches redraw straight away instead
        /// of waiting out the previous interval.
        /// </summary>
        public void OnNewScene()
        {
            ShowFps = true;
            var hudGameObject = GameObject.Find("DebugHud");
            textlist = (hudGameObject == null) ? null : hudGameObject.GetComponent<UITextList>();
            if (textlist == null)
            {
                log.Error("Could not find UILabel with tag 'DebugHud'");
            }
            else
            {
                textlist.Clear();
            }
            timeNextUpdate = Now;
        }

        /// <summary>
        /// Error messages become HUD text for timeDefault seconds. Other severities go to the Unity
        /// console, with the context passed along only when it is a UnityEngine.Object and null
        /// otherwise.
        /// </summary>
        public void OnLog(Log.Severity severity, string message, object context)
        {
            if (severity == Log.Severity.Error)
            {
                Text(message);
            }
            else
            {
                UnityEngine.Debug.Log(message, context as UnityEngine.Object);
            }
        }

        /// <summary>
        /// Calls to both Assert overloads are removed at compile time unless ASSERT_ON is defined
        /// for the calling code. When the symbol is absent, their arguments are not evaluated
        /// either.
        /// </summary>
        [System.Diagnostics.Conditional("ASSERT_ON")]
        public void Assert(bool condition)
        {
			if (!condition)
			{
                throw new Exception("assert");
			}
        }

        [System.Diagnostics.Conditional("ASSERT_ON")]
        public void Assert(object objNotNull)
        {
            if (objNotNull == null)
            {
                throw new System.NullReferenceException();
            }
        }

        public void NotImpl()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Text and the one-argument Watch both show a line without a value, which stays for
        /// timeDefault seconds.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG_HUD")]
        public void Text(string variable)
        {
            Watch(variable, null, timeDefault);
        }

        [System.Diagnostics.Conditional("DEBUG_HUD")]
        public void Watch(string variable)
        {
            Watch(variable, null, timeDefault);
        }

        [System.Diagnostics.Conditional("DEBUG_HUD")]
        public void Text(string variable, float secondsExpires)
        {
            Watch(variable, null, secondsExpires);
        }

        [System.Diagnostics.Conditional("DEBUG_HUD")]
		public void Watch(string variable, object value)
		{
		    Watch(variable, value, timeDefault);
		}

        [System.Diagnostics.Conditional("DEBUG_HUD")]
		public void Watch(string variable, object value, float secondsExpires)
		{
            bool addEntry = false;
            Entry entry = variables.Find(i => i.Variable.CompareTo(variable) == 0);
            if (entry == null)
            {
                addEntry = true;
                entry = new Entry();
            }
			entry.Variable = variable;
			entry.ValueDisplayed = value;
			entry.TimeExpires = Now + secondsExpires;
			
			if (addEntry)
			{
				variables.Add(entry);
			}
			UpdateWatches();
		}
		
		/// <summary>
		/// Call once per frame. Frames are counted only while the FPS readout is on.
		/// </summary>
		public void Update()
		{
			if (countFrames != -1)
			{
				countFrames++;
			}
			UpdateWatches();
			UpdateLines();
		}
		
		/// <summary>
		/// Nothing is drawn when no HUD list was found. When the readout is off and there are no
		/// entries, the list is left untouched.
		/// </summary>
		void UpdateWatches()
		{
			if (textlist != null)
			{
				if (variables.Count > 0 || countFrames != -1)
				{
					var now = Now;
			    	if (now >= timeNextUpdate)
			    	{
				    	timeNextUpdate = now + updateRate;
				    	UpdateFpsDisplay();
			            // Expired entries are removed before the list is rebuilt. An entry whose
			            // TimeExpires equals now is still drawn once.
			            variables.RemoveAll(i => now > i.TimeExpires);
			            textlist.Clear();
			            foreach (var entry in variables)
			            {
			                var sb = new StringBuilder();
			                sb.Append(entry.Variable);
			                if (entry.ValueDisplayed != null)
			                {
			                    sb.Append(" = ");
			                    sb.Append(entry.ValueDisplayed.ToString());
			                }
                            textlist.Add(sb.ToString());
			            }
			    	}
				}
			}
		}
		
		/// <summary>
		/// The getter reports whether frames are being counted. Any assignment starts counting from
		/// Now and clears the smoothed rate, but only if counting has not started yet.
		/// </summary>
		public bool ShowFps
		{
			get
			{
				return countFrames != -1;
			}
			set
			{
				if (countFrames == -1)
				{
					countFrames = 0;
					timeFpsStart = Now;
					fpsLast = -1;
				}
			}
		}
		
		/// <summary>
		/// Samples the frame rate once at least 30 frames have been counted, then blends it as 0.6
		/// of the old value plus 0.4 of the new one. For example, 50 followed by a sample of 60
		/// gives 54. The FPS watch lasts 1 s, and the sample and count are then reset.
		/// </summary>
		void UpdateFpsDisplay()
		{
			// A count of -1 means the readout is off, and 0 means nothing has been counted since
			// the last reset.
			if (countFrames <= 0)
				return;
			if (countFrames < 30)
			{
				// too quick between frames, wait a little more for this
				return;
			}
			
			var timeNow = Now;
			var secondsElapsed = timeNow - timeFpsStart;
			var fps = countFrames / secondsElapsed;
			if (fpsLast == -1)
			{
				fpsLast = fps;
			}
			else
			{
				fpsLast = fpsLast * 0.6f + fps * 0.4f;
			}
			
			Watch("FPS", Num.Round(fpsLast), 1.0f);
			timeFpsStart = timeNow;
			countFrames = 0;
		}
		
		// Has a default duration (in seconds) and indicator (small line).
        [System.Diagnostics.Conditional("DEBUG_LINES")]
		public void Point(Vector3 point)
		{
			Line(point, point, Color.yellow, timeDefault, thicknessDefault);
		}

        [System.Diagnostics.Conditional("DEBUG_LINES")]
		public void Point(Vector3 point, float secondsExpires)
		{
			Line(point, point, Color.yellow, secondsExpires, thicknessDefault);
		}

        [System.Diagnostics.Conditional("DEBUG_LINES")]
		public void Point(Vector3 point, Color color, float secondsExpires, float thicknessPixels)
		{
			Line(point, point, color, secondsExpires, thicknessPixels);
		}
		
		// Has default duration
        [System.Diagnostics.Conditional("DEBUG_LINES")]
		public void Line(Vector3 start, Vector3 end)
		{
			Line(start, end, Color.yellow, timeDefault, thicknessDefault);
		}

        [System.Diagnostics.Conditional("DEBUG_LINES")]
		public void Line(Vector3 start, Vector3 end, Color color)
		{
			Line(start, end, color, timeDefault, thicknessDefault);
		}

        [System.Diagnostics.Conditional("DEBUG_LINES")]
		public void Line(Vector3 start, Vector3 end, float secondsExpires)
		{
			Line(start, end, Color.yellow, secondsExpires, thicknessDefault);
		}

        [System.Diagnostics.Conditional("DEBUG_LINES")]
		public void Line(Vector3 start, Vector3 end, Color color, float secondsExpires)
		{
			Line(start, end, color, secondsExpires, thicknessDefault);
		}

        [System.Diagnostics.Conditional("DEBUG_LINES")]
		public void Line(Vector3 start, Vector3 end, Color color, float secondsExpires, float thicknessPixels)
		{
            // Drawing the same start and end again reuses the existing entry and GameObject. The
            // color and positions are overwritten, while the expiry and thickness go through
            // Num.ClampLow.
            LineEntry line = lines.Find(i => i.Start == start && i.End == end);
			bool addToLines = (line == null);
			if (line == null)
			{
				line = new LineEntry();
			}
			
			line.Start = start;
			line.End = end;
			// For example, on a 1920x1080 screen pixelSize is 1/1080, so the default 10 pixels
			// becomes about 0.00926.
			float pixelSize = 1f / Math.Min(Screen.width, Screen.height);
			thicknessPixels *= pixelSize;
			Num.ClampLow(ref line.TimeExpires, Now + secondsExpires);
			Num.ClampLow(ref line.Thickness, thicknessPixels);


			if (line.Line == null)
			{
				// Created only on an entry's first use. UpdateLines destroys it when the entry
				// expires, so a later call for the same segment builds a new one.
				line.Object = new GameObject();
				line.Line = line.Object.AddComponent("LineRenderer") as LineRenderer;
			}
			
			// A point, where start equals end, is drawn as a closed square centred on it. Its
			// half-extent runs along the camera's right axis at 30 × pixelSize, and a copy rotated
			// 90° about the world z axis gives the other direction.
			if (start != end)
			{
				line.Line.SetPosition(0, start);
				line.Line.SetPosition(1, end);
			}
			else
			{
				// a point
				var scale = Camera.main.transform.right.normalized * pixelSize * 30;
				var orthoScale = Quaternion.Euler(0, 0, 90) * scale;
				line.Line.SetVertexCount(5); // draw a square surrounding the point
				line.Line.SetPosition(0, start + scale + orthoScale);
				line.Line.SetPosition(1, start + scale - orthoScale);
				line.Line.SetPosition(2, start - scale - orthoScale);
				line.Line.SetPosition(3, start - scale + orthoScale);
				line.Line.SetPosition(4, start + scale + orthoScale); // close it off
			}
			line.Line.SetColors(color, color);
			line.Line.SetWidth(line.Thickness, line.Thickness);
			
			if (addToLines)
			{
				lines.Add(line);
			}
			UpdateLines();
		}

        /// <summary>
        /// Any value not listed falls back to grey.
        /// </summary>
        public Color DevColorToUnityColor(Core.Net.DevColor color)
        {
            switch (color)
            {
                case Net.DevColor.Black:
                    return Color.black;
                case Net.DevColor.White:
                    return Color.white;
                case Net.DevColor.Blue:
                    return Color.blue;
                case Net.DevColor.Green:
                    return Color.green;
                case Net.DevColor.Red:
                    return Color.red;
                case Net.DevColor.Yellow:
                    return Color.yellow;
                case Net.DevColor.Grey:
                    return Color.grey;
            }
            return Color.grey;
        }

        /// <summary>
        /// Used for lines received from the server: Pos values are converted with ToVector3 and the
        /// network color enum is mapped to a Unity color.
        /// </summary>
        public void Line(Pos start, Pos end, Core.Net.DevColor color, float secondsExpire, float thickness)
        {
            Line(start.ToVector3(), end.ToVector3(), DevColorToUnityColor(color), secondsExpire, thickness);
        }
		
		/// <summary>
		/// Each expired entry has its GameObject destroyed before it is dropped from the list, so
		/// the line disappears from the scene.
		/// </summary>
		public void UpdateLines()
		{
			if (lines.Count > 0)
			{
				var now = Now;
				for (var i = lines.Count - 1; i >= 0; i--) // iterate down to side-step iterator modification issue (can use an iterator instead of index here)
				{
					var line = lines[i];
					if (now > line.TimeExpires)
					{
						UnityEngine.Object.Destroy(line.Object);
						lines.RemoveAt(i);
					}
				}
			}
		}

        /// <summary>
        /// The message is logged first, so it is recorded before Debug.DebugBreak is called.
        /// </summary>
        public void FatalError(object context, string msg)
        {
            log.Error(context, msg);
            UnityEngine.Debug.DebugBreak();
        }

        public void FatalError(object context, string format, params object[] args)
        {
            FatalError(context, string.Format(format, args));
        }
		
        /// <summary>
        /// The format overloads run string.Format before logging, so a format string whose braces
        /// don't match its arguments throws here.
        /// </summary>
        public void Trace(object context, string format, params object[] args)
        {
            Trace(context, string.Format(format, args));
        }

        public void Trace(object context, string message)
        {
            log.Trace(context, message);
        }

        public void Error(object context, string format, params object[] args)
        {
            Error(context, string.Format(format, args));
        }

        public void Error(object context, string message)
        {
            log.Error(context, message);
        }
    }

    // Class which spins up a GameServer thread, and short-circuits all the NetQueues internally to pass every packet to it.
    // In this mode, the GameServer no longer has to call Thread.Sleep - it can just inifite-loop, the net code will be fast-pathed.
    // The only point of this is that you can use all your development / debugging tools as easily as possible.
    public class InProcessServer
    {
        /// <summary>
        /// Null in single-threaded mode, and Shutdown uses that to decide which teardown to
        /// perform.
        /// </summary>
        private System.Threading.Thread threadLocalModeServer;
        /// <summary>
        /// Auto-reset wait handle. Run waits on it for at most 20 ms on each pass, so without a
        /// signal the server updates about every 20 ms.
        /// </summary>
        private EventWaitHandle eventMsgsPending;
        private Server.NetServer gameserver;
        private NetClient gameclient;
        private Server.ServerMain serverMain;
        /// <summary>
        /// Carries client-to-server bytes. The client fills it in Update_ClientThread, and the
        /// server drains it into serverplayer's Inbox.
        /// </summary>
        private Net.OutboxLocker outboxLockerClient;
        /// <summary>
        /// Carries server-to-client bytes in the opposite direction, drained into the client's
        /// Inbox.
        /// </summary>
        private Net.OutboxLocker outboxLockerServer;
        private Server.ServerPlayer serverplayer;

        public InProcessServer(Server.NetServer netserver, Server.ServerMain serverMain)
        {
            this.gameserver = netserver;
            this.serverMain = serverMain;
            // Subscribed before InitFromExternalThread, which may start the server thread at once,
            // so the handler is already registered when OnServerThreadStart runs.
            this.serverMain.OnServerThreadStartEvent += TelriFen.Server.BaseObj.InitStaticEarly;
            InitFromExternalThread();
        }

        /// <summary>
        /// ClientMain's GameClient must already exist, otherwise this throws.
        /// </summary>
        private void InitFromExternalThread()
        {
            eventMsgsPending = new EventWaitHandle(false, EventResetMode.AutoReset);

            gameclient = ClientMain.Instance.GameClient;
            if (gameclient == null)
            {
                throw new Exception("init error");
            }

            outboxLockerClient = new Net.OutboxLocker(gameclient.NetSerializer);
            outboxLockerServer = new Net.OutboxLocker(gameserver.NetSerializer);

            serverplayer = gameserver.CreatePlayerForInProcessServer();

            // The client writes its logon message into the client outbox here, so the logon is the
            // first thing the server reads from serverplayer's Inbox.
            gameclient.OnConnectToServer(outboxLockerClient.Outbox);
            gameserver.Everyone = outboxLockerServer.Outbox;

            var processorCount = System.Environment.ProcessorCount;

            // With one processor, server initialisation runs now on the calling thread, and each
            // later server update runs from ClientMain's OnUpdate on the client's thread.
            // Otherwise a separate thread runs Init and then loops forever in Run.
            if (processorCount == 1)
            {
                Init();
                ClientMain.Instance.OnUpdate += this.UpdateSingleThreadedMode;
            }
            else
            {
                this.threadLocalModeServer = new System.Threading.Thread(new System.Threading.ThreadStart(this.ServerThread));
                // In the background, so that the endless server loop does not keep the process alive.
                this.threadLocalModeServer.IsBackground = true;
                this.threadLocalModeServer.Start();
            }

        }
		
		void Init()
		{
			serverMain.OnServerThreadStart(gameserver);
		}

        public void Shutdown()
        {
            if (this.threadLocalModeServer != null)
            {
                // Abort stops the server thread wherever it happens to be.
                this.threadLocalModeServer.Abort();
                this.threadLocalModeServer = null;
            }
            else
            {
                // In single-threaded mode the server runs from the client's update event.
                ClientMain.Instance.OnUpdate -= this.UpdateSingleThreadedMode;
            }

        }

        void ServerThread()
        {
			Init();
			Run();
        }

        /// <summary>
        /// The elapsed time passed to each update is measured on ServerMain's clock. An exception
        /// from one pass is reported through Server.Dev and the loop continues. timeLastUpdate is
        /// advanced even after a failed pass, so the next delta does not include it. Only Abort or
        /// the end of the process stops the loop.
        /// </summary>
        void Run()
        {
           var timeLastUpdate = Server.ServerMain.Instance.Now;

            for (; ; )
            {
                eventMsgsPending.WaitOne(20);
                // Pass msgs, and update world each time (since game host needs to execute).

                var timeNow = Server.ServerMain.Instance.Now;
				try
				{
                	Update_ServerThread(timeNow - timeLastUpdate);
				}
				catch (Exception e)
				{
					Server.Dev.Instance.Error(null, e.ToString());
				}
                timeLastUpdate = timeNow;
            }
        }

        /// <summary>
        /// Passes the OnUpdate value straight through as the server update time.
        /// </summary>
        public void UpdateSingleThreadedMode(float time)
        {
            Update_ServerThread(time);
        }
		
		/// <summary>
		/// Order matters here. The server's own pending output is published first, then the
		/// client's messages are pulled in and handled, then the world updates. Messages the server
		/// writes during this update wait in its outbox until the next pass.
		/// </summary>
		void Update_ServerThread(float time)
		{
			outboxLockerServer.MoveOutboxToLocker_SenderThread();
            serverplayer.Inbox.GetMsgs_ReceiverThread(outboxLockerClient);
			
            gameserver.ReceiveMsgs();
            Server.ServerMain.Instance.Update(time);
		}

        /// <summary>
        /// The client-side mirror of Update_ServerThread and must be called from the client's loop.
        /// It publishes the client's outbox and then reads whatever the server has published into
        /// its locker.
        /// </summary>
        public void Update_ClientThread()
        {
			outboxLockerClient.MoveOutboxToLocker_SenderThread();
            gameclient.Inbox.GetMsgs_ReceiverThread(outboxLockerServer);
			
			gameclient.ReceiveMsgs();
        }
    }

	/// <summary>
	/// PosDelta is the movement since the previous check, after the y axis is flipped. PosInitial
	/// is the position passed in for where the press began.
	/// </summary>
	public class InputMoveEvent : InputPressEvent
	{
		public InputMoveEvent(InputSystem system, CursorType cursor, Pos pos, Pos posDelta, Pos posInitial)
			:
			base(system, cursor, pos)
		{
			this.PosDelta = posDelta;
			this.PosInitial = posInitial;
		}
		
		public Pos PosDelta { get; private set; }
		public Pos PosInitial { get; private set; }
	}
	
	public class InputPressEvent
	{
		public enum SourceType
		{
			Unknown,
			Touch,
			Mouse,
			GyroscopeSource,
		}
		
		// These represent on screen "cursors" - main addressable point(s) in the world, whether it comes from a single touch, many touches, a mouse, etc. The IDs are not necessarily appropriate to hard-code.
		public enum CursorType
		{
			Unknown = -1,
			FingerFirst = 0,
			MouseLeftButton = 1,
			GyroscopeSource = 2,
			TotalKeyTypes = 3,
		}
				
		public InputPressEvent(InputSystem system, CursorType cursor, Pos pos)
		{
			this.InputSystem = system;
			this.Cursor = cursor;
			this.Pos = pos;
		}

		public InputSystem InputSystem { get; private set; }
		public Pos Pos { get; private set; }
		public CursorType Cursor { get; private set; }
		/// <summary>
		/// Reads the current state from InputSystem when called, not the state at the time the
		/// event was created.
		/// </summary>
		public bool IsDown { get { return InputSystem.IsDown(Cursor); } }

		/// <summary>
		/// Derived from Cursor alone. Any cursor not listed maps to Unknown.
		/// </summary>
		public SourceType Source
		{
			get
			{
				switch (Cursor)
				{
					case CursorType.FingerFirst:
						return SourceType.Touch;
					case CursorType.MouseLeftButton:
						return SourceType.Touch;
					case CursorType.GyroscopeSource:
						return SourceType.GyroscopeSource;
					default:
						return SourceType.Unknown;
				}
			}
		}
	}
	
	/// <summary>
	/// Converts Unity screen coordinates, which start at the bottom left, to positions that start
	/// at the top left. Touch positions are also divided by the screen size, so they fall in 0 to
	/// 1. Handlers are invoked synchronously from Update.
	/// </summary>
	public class InputSystem
	{
		public delegate void OnPressUpDownEventHandler(InputPressEvent e);
		public event OnPressUpDownEventHandler OnPressDownEvent;
		public event OnPressUpDownEventHandler OnPressReleaseEvent;
		public delegate void OnPressMovementEventHandler(InputMoveEvent e);
		public event OnPressMovementEventHandler OnPressMovementEvent;
		public delegate void OnTiltMovementEventHandler(InputTiltEvent e);
		public event OnTiltMovementEventHandler OnTiltMovementEvent;
		
		Vector3 posMouseLastCheck;
		Pos screenSizeLastCheck;
		Pos posMouseInitialDown;		
		
		Vector2 posTouchLastCheck;
		Vector2 posTouchInitialDown;
		
		bool[] isDown;
		
		/// <summary>
		/// A value of -1 means no touch is tracked. Otherwise it holds the fingerId of the single
		/// touch being followed.
		/// </summary>
		int idTouchInProgress;
		
		Vector3 tiltMagnitude;
		
		public InputSystem()
		{
			isDown = new bool[(int)InputPressEvent.CursorType.TotalKeyTypes];
			posMouseLastCheck = Input.mousePosition;
			screenSizeLastCheck.Set(Screen.width, Screen.height);
			idTouchInProgress = -1;
		}
		
		/// <summary>
		/// The screen size is refreshed first, so a resize applies to this frame's conversions.
		/// </summary>
		public void Update()
		{
			screenSizeLastCheck.Set(Screen.width, Screen.height);
			ProcessTouches();
			ProcessTilt();
		}
		
		/// <summary>
		/// A movement event is sent only while the left button is down. Movement is checked before
		/// the button, so the frame in which the button goes down sends no movement. The y value is
		/// flipped, and both position and delta are divided by the screen size.
		/// </summary>
		void ProcessMouse()
		{
			if (posMouseLastCheck != Input.mousePosition)
			{
				var vecNew = Input.mousePosition;
				var vecDelta = vecNew - posMouseLastCheck;
				posMouseLastCheck = vecNew;
				
				if (OnPressMovementEvent != null)
				{
					if (isDown[(int)InputPressEvent.CursorType.MouseLeftButton])
					{
						var pos = new Pos(posMouseLastCheck.x, screenSizeLastCheck.y - posMouseLastCheck.y);
                        var posDelta = new Pos(vecDelta.x, -vecDelta.y);
						pos /= screenSizeLastCheck;
						posDelta /= screenSizeLastCheck;
						OnPressMovementEvent(new InputMoveEvent(this, InputPressEvent.CursorType.MouseLeftButton, pos, posDelta, posMouseInitialDown));
					}
				}
			}
			CheckMouseButton(InputPressEvent.CursorType.MouseLeftButton, 0);
		}

		/// <summary>
		/// A release and a new press can happen in the same call: the first block clears
		/// idTouchInProgress, and the second block then looks for a Began touch.
		/// </summary>
		void ProcessTouches()
		{
			if (idTouchInProgress != -1)
			{
				// Search for a touch end. If we already have one this frame, this is a pretty pointless loop.
				foreach (var touch in Input.touches)
				{
					if (touch.fingerId == idTouchInProgress)
					{
						// movement
						if (posTouchLastCheck != touch.position)
						{
							var delta = touch.position - posTouchLastCheck;
							posTouchLastCheck = touch.position;
							if (OnPressMovementEvent != null)
							{
								// assumes portrait orientation
								var posDelta = new Pos(delta.x, -delta.y);
								// The delta is divided by the screen dimensions less 50. For
								// example, width 1080 gives 1030, so a 103-pixel move becomes 0.1.
								posDelta.x /= (screenSizeLastCheck.x-50); 
								posDelta.y /= (screenSizeLastCheck.y-50);
								OnPressMovementEvent(new InputMoveEvent(this, InputPressEvent.CursorType.FingerFirst, ConvertPos(touch.position), posDelta, ConvertPos(posTouchInitialDown)));
							}
						}
						
						// The release is sent even if a movement event was sent for the same touch
						// this frame.
						if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
						{
							// release
							if (OnPressReleaseEvent != null)
							{
								OnPressReleaseEvent(new InputPressEvent(this, InputPressEvent.CursorType.FingerFirst, ConvertPos(touch.position)));
							}
							idTouchInProgress = -1;
						}
					}
				}
			}

			if (idTouchInProgress == -1)
			{
				// if we don't have a touch, search for any new touch
				foreach (var touch in Input.touches)
				{
					// Only the first touch that began is taken. Other fingers are ignored until
					// the tracked one ends.
					if (touch.phase == TouchPhase.Began)
					{
						posTouchLastCheck = touch.position;
						posTouchInitialDown = touch.position;
						idTouchInProgress = touch.fingerId;
						
						if (OnPressDownEvent != null)
						{
							OnPressDownEvent(new InputPressEvent(this, InputPressEvent.CursorType.FingerFirst, ConvertPos(touch.position)));
						}
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// The acceleration is limited to unit length, so (0, 0, -2) becomes (0, 0, -1). A zero
		/// reading sends no event; otherwise an event is sent every frame.
		/// </summary>
		void ProcessTilt()
		{
			tiltMagnitude = Vector3.zero;
			
			tiltMagnitude = Input.acceleration;

			if (tiltMagnitude.sqrMagnitude > 1.0f)
			{
				tiltMagnitude.Normalize();
			}
						
			if (OnTiltMovementEvent != null)
			{
				if (tiltMagnitude.sqrMagnitude > 0.0f)
				{
					OnTiltMovementEvent(new InputTiltEvent(this, tiltMagnitude));
				}
			}
		}

		/// <summary>
		/// Detects edges using the stored isDown state, so a press or release fires once.
		/// posMouseInitialDown is recorded only when a press handler is subscribed. Positions come
		/// from posMouseLastCheck, not from a fresh read.
		/// </summary>
		void CheckMouseButton(InputPressEvent.CursorType cursor, int idButton)
		{
			var slot = (int)cursor;
			bool wasDown = isDown[slot];
			if (!wasDown)
			{
				if (Input.GetMouseButtonDown(idButton))
				{
					isDown[slot] = true;
					if (OnPressDownEvent != null)
					{
						posMouseInitialDown = this.MousePosInPixels;
						OnPressDownEvent(new InputPressEvent(this, cursor, posMouseInitialDown / screenSizeLastCheck));
					}
				}
			}
			else
			{
				if (Input.GetMouseButtonUp(idButton))
				{
					isDown[slot] = false;
					if (OnPressReleaseEvent != null)
					{
						OnPressReleaseEvent(new InputPressEvent(this, cursor, MousePosInPixels / screenSizeLastCheck));
					}
				}
			}
		}
		
		/// <summary>
		/// For example, on a 1080x1920 screen a touch at (540, 480) becomes (0.5, (1920-480)/1920)
		/// = (0.5, 0.75).
		/// </summary>
		Pos ConvertPos(Vector2 vecUnityScreen)
		{
			return new Pos(vecUnityScreen.x / screenSizeLastCheck.x, (screenSizeLastCheck.y - vecUnityScreen.y) / screenSizeLastCheck.y);
		}
		
		public Pos ScreenSize { get { return screenSizeLastCheck; } }
		
		/// <summary>
		/// Still in pixels, with y flipped so that 0 is the top edge.
		/// </summary>
		public Pos MousePosInPixels { get { return new Pos(posMouseLastCheck.x, screenSizeLastCheck.y - posMouseLastCheck.y); } }
		
		public bool IsDown(InputPressEvent.CursorType cursor)
		{
			return isDown[(int)cursor];
		}
	}

	/// <summary>
	/// Only the tilt vector is kept; the system argument is not stored.
	/// </summary>
	public class InputTiltEvent
	{
		public InputTiltEvent(InputSystem system, Vector3 tiltMagnitude)
		{
			this.TiltMagnitude = tiltMagnitude;
		}
		
		public Vector3 TiltMagnitude { get; private set; }
	}

    /// <summary>
    /// Inbox stays null until Init runs, and Outbox stays null until OnConnectToServer. ReceiveMsgs
    /// and Send depend on them respectively.
    /// </summary>
    public abstract class NetClient : ClientObj
    {
        public Core.Net.Inbox Inbox;
        public Core.Net.Outbox Outbox;
        public Core.Net.NetSerializer NetSerializer = new Net.NetSerializer();
        public string PlayerName;
		
        protected NetClient()
        {
        }

        public bool IsHost { get; set; }
        public Core.Net.MsgProcessor MsgProcessor { get; private set; }
        /// <summary>
        /// Subclasses must call this before any messages are received. It binds the Inbox to this
        /// client's serializer and registers the Dev core message handler.
        /// </summary>
        protected void Init(Core.Net.MsgProcessor msgProcessor)
        {
            Inbox = new Net.Inbox(this, NetSerializer);
            this.MsgProcessor = msgProcessor;
            this.MsgProcessor.RegisterCoreMsgHandler(Core.Net.CoreMsgs.Dev, this.OnDevMsg);
        }

        public void OnConnectToServer(Net.Outbox outbox)
        {
            Outbox = outbox;
            Server.ServerPlayer.WriteLogonMsg(this.Outbox, this);
        }

        public void ReceiveMsgs()
        {
            Inbox.ProcessMsgs(this.MsgProcessor);
        }

        public void SendMsgs()
        {

        }

        /// <summary>
        /// Writes, in this order, the message id, the receiver id, and then each argument through
        /// the serializer. The receiver must read the fields in the same order.
        /// </summary>
        public void Send(UInt32 idMsgReceiver, Int32 msg, params object[] args)
        {
            Outbox.Write(msg);
            Outbox.Write(idMsgReceiver);
            foreach (var arg in args)
            {
                Outbox.WriteNetSerializableObject(arg);
            }
        }

        public void OnNewFrame_PostUpdateWorld()
        {

        }

        /// <summary>
        /// Reads a subtype, then that subtype's fields in a fixed order. For Line, thickness is
        /// read before the duration but passed after it, matching Line's parameter order. Watch
        /// values arrive as strings. An unknown subtype throws out of ProcessMsgs, and the inbox is
        /// still cleared there.
        /// </summary>
        void OnDevMsg(Core.Net.Inbox inbox)
        {
            var subtype = (Core.Net.DevMsgs)inbox.ReadIntCompressed();
            switch (subtype)
            {
                case Net.DevMsgs.Trace:
                    {
                        var severity = (Core.Log.Severity)inbox.ReadIntCompressed();
                        var idObject = inbox.ReadUIntCompressed();
                        var context = GetTraceContext(idObject);
                        var message = inbox.ReadString();
                        Dev.OnLog(severity, message, context);
                        break;
                    }
                case Net.DevMsgs.Line:
                    {
                        var start = inbox.ReadPos();
                        var end = inbox.ReadPos();
                        var color = (Net.DevColor)inbox.ReadIntCompressed();
                        var thickness = inbox.ReadFloat();
                        var persist = inbox.ReadFloat();
                        Dev.Line(start, end, color, persist, thickness);
                        break;
                    }
                case Net.DevMsgs.Watch:
                    {
                        var variable = inbox.ReadString();
                        var valueDisplayed = inbox.ReadString();
                        var secondsToDisplay = inbox.ReadFloat();
                        Dev.Watch(variable, valueDisplayed, secondsToDisplay);
                        break;
                    }
                default:
                    throw new Exception("unknown dev msg " + ((int)subtype).ToString());
            }
        }

        /// <summary>
        /// Maps the object id sent in a trace message to the context object handed to OnLog.
        /// </summary>
        protected abstract object GetTraceContext(uint id);

    }
}
