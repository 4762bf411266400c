/*
 * Logging contract taking a message with a severity numbered 1 (Debug) through 6 (Success).
 */
namespace SYRERIX.Core
{
    public interface ILogger
    {
        void Log(string message, LogFactoryLevel level);
    }

    public enum LogFactoryLevel
    {
        Debug = 1,
        Verbose = 2,
        Informative = 3,
        Warning = 4,
        Error = 5,
        Success = 6
    }
}
