using System.Collections.Generic;

namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// The session logger that InitProcess sends its events to. Events are kept in the session, in
    /// order, until Submit writes them to the log of LogData.
    /// </summary>
    internal static class LoggerHelper
    {
        // ------------------------------------------------------------------
        // Declares.
        // ------------------------------------------------------------------
        private static string sessionID = string.Empty;

        private static readonly List<KeyValuePair<EventIDs, string>> events = new List<KeyValuePair<EventIDs, string>>();

        // ------------------------------------------------------------------
        // Methods.
        // ------------------------------------------------------------------

        /// <summary>
        /// Starts a session: keeps its id and drops the events of an earlier session.
        /// </summary>
        /// <param name="sessionID">The session id.</param>
        public static void Init(string sessionID)
        {
            LoggerHelper.sessionID = sessionID;
            events.Clear();
        }

        /// <summary>
        /// Records an event that has no value.
        /// </summary>
        /// <param name="eventID">The event.</param>
        public static void Log(EventIDs eventID)
        {
            Log(eventID, string.Empty);
        }

        /// <summary>
        /// Records an event and its value; nothing is written until Submit.
        /// </summary>
        /// <param name="eventID">The event.</param>
        /// <param name="value">The value of the event.</param>
        public static void Log(EventIDs eventID, string value)
        {
            events.Add(new KeyValuePair<EventIDs, string>(eventID, value));
        }

        /// <summary>
        /// Writes the session's events in order, one line an event with the event's name as the
        /// type, then forgets them.
        /// </summary>
        public static void Submit()
        {
            foreach (KeyValuePair<EventIDs, string> item in events)
            {
                LogData.WriteLog(item.Key.ToString(), "Session " + sessionID + ": " + item.Value);
            }

            events.Clear();
        }
    }
}
