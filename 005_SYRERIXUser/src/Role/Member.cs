/*
 * Role that requires RoleType.Member, assigned at login to non-VIP accounts.
 */
namespace SYRERIX.User.Role
{
    public class Member : Role
    {
        public override RoleType Type
        {
            get { return RoleType.Member;   }
        }
    }
}
