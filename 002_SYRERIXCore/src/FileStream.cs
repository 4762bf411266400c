using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace SYRERIX.Core
{
    public class FileStream : IFileStream
    {
        private readonly SemaphoreSlim mLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Writes one caller at a time, so entries of concurrent log calls do not interleave.
        /// </summary>
        public async Task WriteTextAsync(string text, string path, bool append = false)
        {
            await mLock.WaitAsync();
            try
            {
                using (var writer = new StreamWriter(path, append))
                {
                    await writer.WriteAsync(text);
                }
            }
            finally
            {
                mLock.Release();
            }
        }
    }
}
