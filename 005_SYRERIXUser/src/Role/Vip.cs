/*
 * Role that requires RoleType.Vip, assigned at login when the account IsVip.
 */
using System;

namespace SYRERIX.User.Role
{
    public class VIP : Role
    {
        public override RoleType Type
        {
            get { return RoleType.Vip; }
        }
    }
}
