/*
 * Holds an in-memory list of events and returns filtered lists by event type.
 */
using System;
using AlmeLin.Lists;

namespace AlmeLin.Reporting
{
    public class EventManager
    {
        #region Public methods

        /// <summary>
        /// Builds a new list holding, in their original order, only the events whose Type equals
        /// type, and returns an empty list when none match. The Event objects are shared with
        /// Events.
        /// </summary>
        public SortableBindingList<Event> GetEvents(EventType type)
        {
            SortableBindingList<Event> result = new SortableBindingList<Event>();

            foreach (Event entry in this.Events)
            {
                if (entry.Type == type)
                {
                    result.Add(entry);
                }
            }

            return result;
        }

        #endregion

        #region Private fields

        private SortableBindingList<Event> events = new SortableBindingList<Event>();

        #endregion

        #region Public properties

        /// <summary>
        /// Returns the same list instance every time, so callers add events directly through it.
        /// </summary>
        public SortableBindingList<Event> Events
        {
            get
            {
                return events;
            }
        }

        #endregion
    }
}
