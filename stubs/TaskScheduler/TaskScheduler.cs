// Stand-in for the Windows Task Scheduler service, which these machines lack: a plain in-process
// store of tasks shared by every TaskService. Running a task only changes its state; it launches
// nothing. Compiled into the crawler controls' assembly, since its Task is a list item there.
namespace Quavitix.Lib.TaskScheduler
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public enum TaskState
    {
        Unknown,
        Disabled,
        Queued,
        Ready,
        Running
    }

    public abstract class Action
    {
    }

    public class ExecAction : Action
    {
        public ExecAction(string path, string arguments)
        {
            Path = path;
            Arguments = arguments;
        }

        public string Path { get; set; }
        public string Arguments { get; set; }
    }

    /// <summary>Starts at StartBoundary, then every DaysInterval days; 0 runs it once.</summary>
    public class Trigger
    {
        public Trigger(DateTime startBoundary, int daysInterval)
        {
            StartBoundary = startBoundary;
            DaysInterval = daysInterval;
        }

        public DateTime StartBoundary { get; set; }
        public int DaysInterval { get; set; }
    }

    public class RegistrationInfo
    {
        public string Description { get; set; }
    }

    public class TaskDefinition
    {
        private readonly List<Action> actions = new List<Action>();
        private readonly List<Trigger> triggers = new List<Trigger>();
        private readonly RegistrationInfo registrationInfo = new RegistrationInfo { Description = string.Empty };

        public List<Action> Actions
        {
            get { return actions; }
        }

        public List<Trigger> Triggers
        {
            get { return triggers; }
        }

        public RegistrationInfo RegistrationInfo
        {
            get { return registrationInfo; }
        }
    }

    public class Task : QuavitixListViewable
    {
        private TaskState state = TaskState.Ready;

        internal Task(string name, TaskDefinition definition)
        {
            Name = name;
            Definition = definition;
        }

        public string Name { get; private set; }
        public TaskDefinition Definition { get; private set; }
        public DateTime LastRunTime { get; private set; }
        public int LastTaskResult { get; private set; }

        public TaskState State
        {
            get { return state; }
        }

        public bool Enabled
        {
            get { return state != TaskState.Disabled; }
            set { state = value ? (state == TaskState.Disabled ? TaskState.Ready : state) : TaskState.Disabled; }
        }

        /// <summary>The next start that the triggers give after now; MinValue for none.</summary>
        public DateTime NextRunTime
        {
            get
            {
                DateTime next = DateTime.MinValue;
                if (state == TaskState.Disabled) return next;
                foreach (Trigger trigger in Definition.Triggers)
                {
                    DateTime start = trigger.StartBoundary;
                    if (trigger.DaysInterval > 0 && start <= DateTime.Now)
                        start = start.AddDays(Math.Ceiling((DateTime.Now - start).TotalDays / trigger.DaysInterval) * trigger.DaysInterval);
                    if (start > DateTime.Now && (next == DateTime.MinValue || start < next)) next = start;
                }
                return next;
            }
        }

        public void Run(string[] args)
        {
            if (state != TaskState.Ready) return;
            // In this stub Run only marks a Ready task as Running, records LastRunTime with result
            // 0, and ignores args. It launches none of the actions, whereas Task Scheduler starts
            // the task's actions; here the state stays Running until Stop.
            state = TaskState.Running;
            LastRunTime = DateTime.Now;
            LastTaskResult = 0;
        }

        public void Stop()
        {
            if (state == TaskState.Running) state = TaskState.Ready;
        }

        protected override string[] GetListViewCells()
        {
            return new[] { Name, Definition.RegistrationInfo.Description, When(NextRunTime), When(LastRunTime), state.ToString(), "0x" + LastTaskResult.ToString("X", CultureInfo.InvariantCulture) };
        }

        private static string When(DateTime time)
        {
            return time == DateTime.MinValue ? string.Empty : time.ToString("g", CultureInfo.CurrentCulture);
        }
    }

    public class TaskFolder
    {
        /// <summary>
        /// In this stub, tasks live only in this static list, shared by every TaskService in the
        /// process and lost when it exits, unlike Task Scheduler, which keeps registered tasks in
        /// the system service across runs.
        /// </summary>
        internal static readonly List<Task> Store = new List<Task>();

        public Task[] Tasks
        {
            get { lock (Store) return Store.ToArray(); }
        }

        public void DeleteTask(string name)
        {
            lock (Store) Store.RemoveAll(t => t.Name == name);
        }

        /// <summary>Registers the definition under the name, replacing a task of that name.</summary>
        public Task RegisterTaskDefinition(string name, TaskDefinition definition)
        {
            Task task = new Task(name, definition);
            lock (Store)
            {
                Store.RemoveAll(t => t.Name == name);
                Store.Add(task);
            }
            return task;
        }
    }

    public class TaskService
    {
        private readonly TaskFolder rootFolder = new TaskFolder();

        public TaskFolder RootFolder
        {
            get { return rootFolder; }
        }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }
    }
}
