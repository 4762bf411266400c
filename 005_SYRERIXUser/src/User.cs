/*
 * Keeps the signed-in user's profile and role in one shared object, filled from Api login replies
 * and cleared on logout. Login and LoginResolution copy fields only on success and set Role to Vip
 * or Member from IsVip. Role.Check reads Role from here, and UpdateInfo refreshes only the rewrite
 * count.
 */
using SYRERIX.User.Models;
using SYRERIX.User.Role;
using System;
using System.Threading.Tasks;

namespace SYRERIX.User
{
    public class User
    {
        private static User mInstance;

        public static User Instance
        {
            get { return mInstance ?? (mInstance = new User()); }
        }

        public RoleType Role { get; set; }

        public Boolean Logged { get; set; }

        public String RealName { get; set; }
        public String WeChat { get; set; }
        public String Avatar { get; set; }
        public String MobilePhone { get; set; }
        public int RewriteCharacterCount { get; set; }

        public async Task<Result<Account>> Login(String phone, String passwordOrSMSCode, LoginType type)
        {
            Result<Account> result = await Api.Instance.Login(phone, passwordOrSMSCode, type);
            if (result.Code == (int)StatusCode.OK)
            {
                this.Logged = true;
                this.Role = result.Data.IsVip ? RoleType.Vip : RoleType.Member;
                this.RealName = result.Data.RealName;
                this.Avatar = result.Data.Avatar;
                // Taken from the phone argument, whereas LoginResolution uses the Mobile field of
                // the reply.
                this.MobilePhone = phone;
                this.WeChat = result.Data.WeChat;
                this.RewriteCharacterCount = result.Data.RewriteCount;
            }
            return result;
        }

        public Result<Account> LoginResolution(String body)
        {
            Result<Account> result = Api.Instance.LoginResolution(body);
            // Same test as Api.LoginResolution: a reply holding only a unionid leaves the user
            // logged out.
            if (result.Code == (int)StatusCode.OK && result.Data.UnionId == null)
            {
                this.Logged = true;
                this.Role = result.Data.IsVip ? RoleType.Vip : RoleType.Member;
                this.RealName = result.Data.RealName;
                this.Avatar = result.Data.Avatar;
                this.MobilePhone = result.Data.Mobile;
                this.WeChat = result.Data.WeChat;
                this.RewriteCharacterCount = result.Data.RewriteCount;
            }

            return result;
        }

        public async Task UpdateInfo()
        {
            Result<UserInfo> result = await Api.Instance.GetUserInfo();
            // A failed call leaves every field as it was.
            if (!result.IsOK())
            {
                return;
            }

            this.RewriteCharacterCount = result.Data.userinfo.rewrite_number;
        }

        /// <summary>
        /// Resets local fields only. It makes no request, has no await and completes synchronously,
        /// and it does not touch the token stored in Api's session.
        /// </summary>
        public async Task Logout()
        {
            this.Logged = false;
            this.Role = RoleType.Guest;
            this.RealName = null;
            this.Avatar = null;
            this.MobilePhone = null;
            this.WeChat = null;
            this.RewriteCharacterCount = 0;
        }
    }
}
