using System.Collections.Generic;

namespace SYRERIX.Core
{
    /// <summary>
    /// Passes each entry on to the loggers that suit an add-in: the app-data log file and the
    /// debugger.
    /// </summary>
    public class BaseLogFactory : ILogFactory
    {
        private readonly List<ILogger> mLoggers = new List<ILogger> { new FileLogger(), new DebugLogger() };

        public void Log(string message, LogFactoryLevel level = LogFactoryLevel.Informative)
        {
            foreach (var logger in mLoggers)
            {
                logger.Log(message, level);
            }
        }
    }
}
