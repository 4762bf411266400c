/*
 * Contract for writing text to a file path, optionally appending rather than replacing.
 */
using System.Threading.Tasks;

namespace SYRERIX.Core
{
    public interface IFileStream
    {
        Task WriteTextAsync(string text, string path, bool append = false);
    }
}
