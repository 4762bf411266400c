/*
 * Logging contract; BaseLogFactory passes each entry on to its loggers.
 */
namespace SYRERIX.Core
{
    public interface ILogFactory
    {
        void Log(string message, LogFactoryLevel level = LogFactoryLevel.Informative);
    }
}
