/*
 * Contract for a video host that toggles details and collects, inserts or comments items by id.
 */
using System.Threading.Tasks;

namespace SYRERIX.Core
{
    public interface IVideoParent
    {
        bool ShowDetail { get; set; }

        Task Collect(int id);

        Task InsertItem(int id);

        void SetComment(int id, string comment);
    }
}
