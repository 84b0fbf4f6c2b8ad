/*
 * Game-time scheduler: callbacks wait in a heap by due time, and Update advances Now, running each
 * due callback in time order. Single events run once; repeating ones return their next delay, or
 * Done to stop. Subclasses decide whether a callback's target is destroyed, and such callbacks are
 * dropped without running.
 */
using System;
using Core.Client;

namespace TelriFen
{
	public abstract class TimelineBase
	{
		const float Done = -1; // signals than an event delegate wants no action

		public delegate void OnEvent();
		public delegate float OnRepeatingEvent();

		SimpleHeap<EventEntry> events;

		protected abstract bool IsDestroyed(object target);

		public TimelineBase()
		{
			Now = 0;
			events = new SimpleHeap<EventEntry>();
		}

		public float Now { get; private set; }

		public void Destroy()
		{
		}

		public void AddSingleEvent(OnEvent callback, float secondsFromNow)
		{
			events.Add(new EventEntry(Now + secondsFromNow, callback));
		}

		public void AddEvent(OnRepeatingEvent callback, float secondsFromNow)
		{
			events.Add(new EventEntry(Now + secondsFromNow, callback));
		}

		public void AddEvent(OnRepeatingEvent callback)
		{
			events.Add(new EventEntry(Now, callback));
		}

		public void Update(float secondsElapsed)
		{
			float newGameTime = Now + secondsElapsed;

			// avoid infinite loop:
			int safetyCounter = 100 + (int)(10000 * secondsElapsed);

			// The safety counter caps the events run per call: 0.016 s elapsed allows 100 + 160 =
			// 260, and any later ones stay queued while Now still jumps ahead. Without it, a
			// repeating callback that returns 0 would be due again at once and keep looping.
			while (!events.IsEmpty)
			{
				EventEntry nextEvent = events.Peek();

				// Strictly earlier: an event due exactly at the new time waits for the next
				// Update.
				if (nextEvent.time < newGameTime)
				{
					events.RemoveBest();
					// Callbacks see their own scheduled time as Now, and any rescheduling counts
					// from that time.
					Now = nextEvent.time;

					// process
					if (!IsDestroyed(nextEvent.callback.Target))
					{
						OnRepeatingEvent incrementalCallback = nextEvent.callback as OnRepeatingEvent;
						if (incrementalCallback != null)
						{
							float repeatSeconds = incrementalCallback();
							if (repeatSeconds != Done)
							{
								AddEvent(incrementalCallback, repeatSeconds);
							}
						}
						else
						{
							OnEvent singleCallback = nextEvent.callback as OnEvent;
							singleCallback();
						}
					}

					if (--safetyCounter < 0)
					{
						break;
					}
				}
				else
				{
					break;
				}
			}

			Now = newGameTime;
		}

		public class EventEntry : IComparable<EventEntry>
		{
			public float time;
			public Delegate callback;
			public EventEntry(float time, Delegate callback)
			{
				this.time = time;
				this.callback = callback;
			}

			public int CompareTo(EventEntry obj)
			{
				// Ranks an earlier time above a later one.
				if(obj.time > this.time)
					return 1;
				else if(obj.time < this.time)
					return -1;
				return 0;
			}
		}

	}
}
