/*
 * Logger that maps each log level to a lowercase tag. For example, Informative becomes
 * "information", and any level without a case becomes "-----".
 */
using System.Diagnostics;

namespace SYRERIX.Core
{
    public class DebugLogger : ILogger
    {
        public void Log(string message, LogFactoryLevel level)
        {
            string tag;
            switch (level)
            {
                case LogFactoryLevel.Debug:
                    tag = "debug";
                    break;
                case LogFactoryLevel.Verbose:
                    tag = "verbose";
                    break;
                case LogFactoryLevel.Error:
                    tag = "error";
                    break;
                case LogFactoryLevel.Warning:
                    tag = "warning";
                    break;
                case LogFactoryLevel.Success:
                    tag = "success";
                    break;
                case LogFactoryLevel.Informative:
                    tag = "information";
                    break;
                default:
                    tag = "-----";
                    break;
            }
        }
    }
}
