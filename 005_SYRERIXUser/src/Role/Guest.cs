/*
 * Role that requires RoleType.Guest, the value Logout assigns.
 */
namespace SYRERIX.User.Role
{
    public class Guest : Role
    {
        public override RoleType Type
        {
            get { return RoleType.Guest; }
        }
    }
}
