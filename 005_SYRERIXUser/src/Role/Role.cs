/*
 * Check passes when the signed-in User's RoleType compares greater than or equal to the subclass's
 * Type.
 */
using System;

namespace SYRERIX.User.Role
{
    public abstract class Role
    {
        public virtual RoleType Type {
            get;
            protected set;
        }

        public bool Check()
        {
            RoleType current = User.Instance.Role;
            RoleType check = this.Type;
            return current >= check;
        }
    }
}
