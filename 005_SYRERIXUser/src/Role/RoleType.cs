using System;

namespace SYRERIX.User.Role
{
	/// <summary>
	/// Role Type
	/// </summary>
	public enum RoleType
	{
		/// <summary>
		/// Values are explicit, so the order can be changed without renumbering.
		/// </summary>
		Guest = 0,
		Member = 1,
		Vip = 2
	}
}
