namespace Zero.ZeroEngine.Base
{
    /// <summary>
    /// Levels of XLogger, one bit each, so that XLogger.currentLogLevels can enable any set of them.
    /// </summary>
    [System.Flags]
    public enum LogLevel
    {
        DEBUG = 1,
        INFO = 2,
        WARNING = 4,
        ERROR = 8,
        EXCEPT = 16,
        CRITICAL = 32,
    }
}
