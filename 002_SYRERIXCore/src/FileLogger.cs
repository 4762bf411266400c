/*
 * Appends each message to the app log file, after a line holding the local timestamp and level.
 * The write is not awaited.
 */
namespace SYRERIX.Core
{
    public class FileLogger : ILogger
    {
        public void Log(string message, LogFactoryLevel level)
        {
            var now = System.DateTime.Now;
            IoC.File.WriteTextAsync(now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level.ToString()
                + System.Environment.NewLine
                + message
                + System.Environment.NewLine, FileHelpers.AppData.Log, true);
        }
    }
}
