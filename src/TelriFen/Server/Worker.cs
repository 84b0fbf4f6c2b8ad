#define LOG_TRACE
using System.Collections.Generic;

namespace TelriFen.Server
{
    /// <summary>
    /// Runs queued tasks one at a time. The worker has at most one event in Timeline, and it runs
    /// whichever task is at the head of the queue.
    /// </summary>
    public class Worker : BaseObj
    {
        public class TaskEntry : TaskAbort
        {
            public OnTask OnTask;
            public OnAbort OnAbort;

            public override string ToString()
            {
                if (OnTask != null)
                {
                    return "Task for " + OnTask.Target.ToString();
                }
                return base.ToString();
            }

            /// <summary>
            /// The abort callback runs first, while the entry still holds its task. OnTask is
            /// cleared afterwards so the entry cannot run again.
            /// </summary>
            public void Abort()
            {
                if (OnAbort != null)
                {
                    OnAbort(this);
                }
                OnTask = null;
            }
        }

        public delegate void OnAbort(TaskAbort p);
        public delegate float OnTask(Task p);

        private Queue<TaskEntry> tasks;

        public Worker()
        {
            tasks = new Queue<TaskEntry>();
        }

        protected override void OnDestroy()
        {
            ClearTasks();
        }

        public bool IsInTimeline
        {
            get;
            private set;
        }

        public bool IsWorkerIdle
        {
            get { return tasks.Count == 0; }
        }

        /// <summary>
        /// Add a task.
        /// </summary>
        /// <param name="onTask">the task body.</param>
        /// <param name="tag">if any object as identifier.</param>
        /// <param name="onAbort">the call back on abort task.</param>
        public void AddTask(OnTask onTask, object tag = null, OnAbort onAbort = null)
        {
            var entry = new TaskEntry() { OnTask = onTask, OnAbort = onAbort, Tag = tag };
            tasks.Enqueue(entry);
            // Only the first entry starts the timeline event, unless one is still scheduled. Later
            // entries wait until the head is dequeued, so tasks never overlap.
            if (tasks.Count == 1)
            {
                StartNextTask();
            }
        }

        private void StartNextTask()
        {
            if (tasks.Count > 0 && !IsInTimeline)
            {
                IsInTimeline = true;
                Timeline.AddEvent(EventHandler);
            }
        }

        public void ClearTasks()
        {
            // Every queued entry gets its abort callback, not just the head, before the queue is
            // emptied.
            while (tasks.Count > 0)
            {
                foreach (var taskEntry in tasks)
                {
                    taskEntry.Abort();
                }
                tasks.Clear();
            }
        }

        /// <summary>
        /// Aborts the head task; the next queued one runs when the worker's event comes due. Does
        /// nothing on an empty queue.
        /// </summary>
        public void AbortCurrentTask()
        {
            if (tasks.Count > 0)
            {
                var taskDone = tasks.Peek();
                taskDone.Abort();
                OnTaskDonePrivate(taskDone);
            }
        }

        private void OnTaskDonePrivate(TaskEntry taskDone)
        {
            // dequeue the task done.
            var taskInQueue = tasks.Count > 0 ? tasks.Peek() : null;
            // Dequeue only when the finished entry is still the head, so a queue changed during
            // the callback doesn't lose another task.
            if (taskInQueue == taskDone)
            {
                tasks.Dequeue();
                StartNextTask();
            }
        }

        /// <summary>
        /// A negative value from the task marks it done and moves to the next task. Any other value
        /// is handed back to the timeline unchanged, unless the task started a new event.
        /// </summary>
        private float EventHandler()
        {
            // The timeline has taken this event out to run it.
            IsInTimeline = false;
            if (tasks.Count > 0)
            {
                var taskEntry = tasks.Peek();
                var time = taskEntry.OnTask(taskEntry);
                if (time < 0)
                {
                    OnTaskDonePrivate(taskEntry);
                }
                else if (!IsInTimeline)
                {
                    IsInTimeline = true;
                    return time;
                }
            }
            return Done;
        }
    }
}
