namespace Microsoft.Support.Diagnostic.MiniPack.LtsBoot
{
    /// <summary>
    /// The types of entry that LogData.WriteLog takes by name.
    /// </summary>
    public enum LogType
    {
        /// <summary>
        /// Opens, and so creates, the log file without writing a line to it.
        /// </summary>
        MinipackReport
    }
}
