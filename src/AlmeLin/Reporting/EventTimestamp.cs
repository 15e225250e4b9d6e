/*
 * Wraps a DateTime so that events can be shown in a fixed text format and sorted by time through
 * IComparable.
 */
using System;

namespace AlmeLin.Reporting
{
    public class EventTimestamp : IComparable
    {
        #region Constructors

        public EventTimestamp(DateTime timestamp)
        {
            this.Timestamp = timestamp;
        }

        #endregion

        #region Overridden methods

        public override string ToString()
        {
            // Prints day, month and four-digit year, then 24-hour time to the second, with each
            // field zero-padded.
            return this.Timestamp.ToString("dd.MM.yyyy HH:mm:ss");
        }

        #endregion

        #region Interface methods

        public int CompareTo(object obj)
        {
            // A non-EventTimestamp argument throws InvalidCastException here, and a null argument
            // makes the next line throw NullReferenceException.
            EventTimestamp comparedTimestamp = (EventTimestamp)obj;

            // The result is negative when this time is earlier, zero when equal and positive when
            // later.
            return this.Timestamp.CompareTo(comparedTimestamp.Timestamp);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Timestamp
        /// </summary>
        public DateTime Timestamp { get; private set; }

        #endregion
    }
}
