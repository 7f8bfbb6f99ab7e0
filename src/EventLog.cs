using System;

namespace PELDEBEX.ServerCluster.Event.EventLog
{
    /// <summary>
    /// An event log entry; ParamData is the user name, ";;" and the rest.
    /// </summary>
    public class EventLog
    {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public int Type { get; set; }
        public string MessageKey { get; set; }
        public string ParamData { get; set; }
        public DateTime Timestamp { get; set; }
        public int Version { get; set; }
        public bool IsRemoved { get; set; }
    }
}
