using System;
using System.Collections.Generic;
using System.Text;

namespace TigerLoaderCore.EventCore
{
    /// <summary>
    /// Every event reported since the report was last cleared, in order.
    /// </summary>
    internal static class EventStorage
    {
        private static readonly List<LoaderEvent> m_events = new List<LoaderEvent>();

        /// <summary>
        /// The stored events, oldest first.
        /// </summary>
        public static List<LoaderEvent> Events
        {
            get { return m_events; }
        }

        /// <summary>
        /// Stores an event at the end.
        /// </summary>
        /// <param name="loaderEvent"> Event to store. </param>
        public static void AddEvent(LoaderEvent loaderEvent)
        {
            lock (m_events)
                m_events.Add(loaderEvent);
        }

        /// <summary>
        /// Forgets every stored event.
        /// </summary>
        public static void ClearEvents()
        {
            lock (m_events)
                m_events.Clear();
        }

        /// <summary>
        /// Every stored event as a line of text.
        /// </summary>
        public static string CompleteReport
        {
            get
            {
                StringBuilder report = new StringBuilder();
                lock (m_events)
                {
                    foreach (LoaderEvent loaderEvent in m_events)
                        report.AppendLine(loaderEvent.ToString());
                }
                return report.ToString();
            }
        }
    }
}
