/*
 * Wraps a DateTime so log events can be ordered against each other and printed in the shared
 * timestamp format.
 */
using System;

namespace AlmeLin.Logging.Helpers {
	
	public class LogEventTimestamp : IComparable{
		
		public LogEventTimestamp(DateTime timestamp) {
			Timestamp = timestamp;
		}
		
		public override string ToString() {
			return Timestamp.ToString(LogEventTimestampFormat.Format);
		}
		
		public DateTime Timestamp{
			get; private set;
		}
		
		public Int32 CompareTo(Object obj){
			// Any argument that is not a LogEventTimestamp makes this cast throw. Ordering then
			// follows DateTime.CompareTo.
			LogEventTimestamp timestamp = (LogEventTimestamp)obj;
			return this.Timestamp.CompareTo(timestamp.Timestamp);
		}
	}
}
