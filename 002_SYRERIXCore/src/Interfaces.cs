/*
 * Small contracts for asynchronous fetching and for exposing a password as a SecureString.
 */
using System.Security;
using System.Threading.Tasks;

namespace SYRERIX.Core
{
    public interface IFetchable
    {
        Task Fetch();
    }

    public interface IHavePassword
    {
        SecureString SecurePassword { get; }
    }
}
