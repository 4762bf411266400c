/*
 * Opens the Core TipsAndTricks window modally, with no access check.
 */
namespace SYRERIX
{
    public class TipsAndTricks : WindowControllor<SYRERIX.Core.TipsAndTricks>
    {
    }
}
