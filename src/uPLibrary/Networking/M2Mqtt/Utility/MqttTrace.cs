namespace uPLibrary.Networking.M2Mqtt.Utility
{
    /// <summary>
    /// Trace verbosity levels
    /// </summary>
    public enum TraceLevel
    {
        /// <summary>
        /// Error
        /// </summary>
        Error = 1,

        /// <summary>
        /// Warning
        /// </summary>
        Warning = 2,
        /// <summary>
        /// Informative
        /// </summary>
        Information = 4,
        /// <summary>
        /// Verbose
        /// </summary>
        Verbose = 0xf,
        /// <summary>
        /// A whole MQTT packet received/sent serialized to byte array
        /// </summary>
        Frame = 0x10,
        /// <summary>
        /// Internal management such as enqueing/dequeing/state transitions
        /// </summary>
        Queuing = 0x20,
    }


    /// <summary>
    /// Trace method delegate
    /// </summary>
    public delegate void WriteTrace(string format, params object[] args);
}
