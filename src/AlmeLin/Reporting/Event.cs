/*
 * Records one reported event: its kind, source, description, an optional exception and the local
 * time it was created. Both constructors throw on invalid input, so a constructed event always has
 * a non-empty description.
 */
using System;
using AlmeLin.Lists;

namespace AlmeLin.Reporting
{
    /// <summary>
    /// This class implements the functionality of the Error logging
    /// </summary>
    public class Event
    {
        public Event(EventType type, string source, string description)
        {
            // The time comes from the local clock at construction, not from the caller.
            this.EventTimestamp = new EventTimestamp(System.DateTime.Now);
            this.Type = type;
            this.Source = source;
            // Both a null and an empty description are rejected, and the object is never returned.
            if (!string.IsNullOrEmpty(description))
            {
                this.Description = description;
            }
            else
            {
                throw new Exception("Event message cannot be null!");
            }
            // The three-argument constructor leaves Exception null.
            this.Exception = null;
        }

        /// <summary>
        /// The chained constructor runs first, so the description is checked before the exception;
        /// a null exception then throws.
        /// </summary>
        public Event(EventType type, string source, string description, Exception exception)
            : this(type, source, description)
        {
            if (exception != null)
            {
                this.Exception = exception;
            }
            else
            {
                throw new Exception("Event exception cannot be null!");
            }
        }

        #region Properties

        public EventTimestamp EventTimestamp { get; private set; }
        public EventType Type { get; private set; }
        /// <summary>
        /// Event source
        /// </summary>
        public string Source { get; private set; }
        /// <summary>
        /// Event description
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// Exception associated with the event
        /// </summary>
        public Exception Exception { get; private set; }

        #endregion
    }
}
