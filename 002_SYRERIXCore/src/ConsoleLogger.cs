/*
 * Writes a log line to the console in a colour chosen by level. For example, Warning is yellow and
 * Error is red, and Success, which has no case, is white.
 */
using System;

namespace SYRERIX.Core
{
    public class ConsoleLogger : ILogger
    {
        public void Log(string message, LogFactoryLevel level)
        {
            ConsoleColor color;
            switch (level)
            {
                case LogFactoryLevel.Error:
                    color = ConsoleColor.Red;
                    break;
                case LogFactoryLevel.Debug:
                    color = ConsoleColor.Blue;
                    break;
                case LogFactoryLevel.Verbose:
                    color = ConsoleColor.Gray;
                    break;
                case LogFactoryLevel.Informative:
                    color = ConsoleColor.Blue;
                    break;
                case LogFactoryLevel.Warning:
                    color = ConsoleColor.Yellow;
                    break;
                default:
                    color = ConsoleColor.White;
                    break;
            }

            // The colour stays set after the write, so later console output keeps it until
            // something changes it.
            Console.ForegroundColor = color;
            // The level name is padded to 13 characters to align messages. For example, Error
            // gives "[Error        ]: " followed by the message.
            Console.WriteLine("[" + level.ToString().PadRight(13, ' ') + "]: " + message);
        }
    }
}
