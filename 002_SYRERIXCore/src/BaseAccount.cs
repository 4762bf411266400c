/*
 * Account panels take their view model from IoC, so they share the one AccountViewModel constant
 * bound in IoC.Setup.
 */
namespace SYRERIX.Core
{
    public class BaseAccount : BasePanel<AccountViewModel>
    {
        public override AccountViewModel CreateVM()
        {
            return IoC.Get<AccountViewModel>();
        }
    }
}
