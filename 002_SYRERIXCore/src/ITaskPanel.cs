/*
 * Contract for a panel that loads its data asynchronously through FetchData.
 */
using System.Threading.Tasks;

namespace SYRERIX.Core
{
    public interface ITaskPanel
    {
        Task FetchData();
    }
}
