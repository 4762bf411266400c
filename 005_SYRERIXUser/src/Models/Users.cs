/*
 * User data in two shapes. UserInfo mirrors a nested userinfo JSON object holding a VIP flag and a
 * rewrite count. Account is a flat record holding a token and profile fields, with Age nullable.
 * SimpleIdObject is the id-only payload used by the password-change and collect responses.
 */
namespace SYRERIX.User.Models
{
    public class UserInfo
    {
		public class InternalInfo
		{
			public bool is_vip { get; set; }
			public int rewrite_number { get; set; }
		}

		public InternalInfo userinfo { get; set; }
    }

	public class SimpleIdObject
	{
		public int id { get; set; }
	}

	public class Account
    {
        public string Token { get; set; }
        public uint Id { get; set; }
        public int Gender { get; set; }
        public int? Age { get; set; }
        public string Mobile { get; set; }
        public string Role { get; set; }
        public string RealName { get; set; }
        public string Avatar { get; set; }
        public bool Status { get; set; }
        public bool IsVip { get; set; }
        public string WeChat { get; set; }
		public int RewriteCount { get; set; }
		public string UnionId { get; set; }

    }
}
