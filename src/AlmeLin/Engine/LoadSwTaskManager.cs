/*
 * Holds a list of tasks and reports the list as ready once every task is flagged ready. Each task
 * carries a priority, a type and an untyped parameter object, such as
 * LoadSwPackagesTaskParameters. Tasks start not ready; callers add them to the public list and set
 * each one's flag themselves.
 */
using System.Collections.Generic;
using AlmeLin.Objects;

namespace AlmeLin.Engine
{
    public class LoadSwPackagesTaskParameters
    {
        public LoadSwPackagesTaskParameters(List<Software> softwares, string prodInfoLocation)
        {
            Softwares = softwares;
            ProductInfoLocation = prodInfoLocation;
        }

        public List<Software> Softwares { get; private set; }

        public string ProductInfoLocation { get; private set; }
    }

    public class Task
    {
        public Task(int priority, TaskType type, object parameters)
        {
            Priority = priority;
            Type = type;
            Parameters = parameters;

            // A new task is not ready, so any manager holding it reports not ready until a caller
            // sets this.
            Ready = false;
        }

        public int Priority { get; private set; }

        public TaskType Type { get; private set; }

        /// <summary>
        /// Untyped, and nothing here checks that it matches Type.
        /// </summary>
        public object Parameters { get; private set; }

        public bool Ready { get; set; }
    }

    public class TaskManager
    {
        public TaskManager()
        {
            Tasks = new List<Task>();
        }

        public List<Task> Tasks { get; private set; }

        public bool Ready
        {
            get
            {
                // An empty list counts as ready because TrueForAll returns true when there are no
                // elements.
                return Tasks == null || Tasks.Count == 0 || Tasks.TrueForAll(task => task.Ready);
            }
        }
    }
}
