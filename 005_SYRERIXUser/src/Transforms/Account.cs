/*
 * Parses a login reply into Result<Models.Account> for Api.Login and Api.LoginResolution. The code
 * and msg fields are copied first, and data is read only when code is 1. A data.user object yields
 * a full account, while a reply without one yields an account holding only the unionid. Any parse
 * or cast error becomes a Failure result carrying the exception message.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYRERIX.User.Models;

namespace SYRERIX.User.Transforms
{
    public class Account : Transform<Models.Account, Account>
    {
        public override Result<Models.Account> Translate(String json)
        {
            Result<Models.Account> result = new Result<Models.Account>();

            try
            {
                JObject jsonObject = JObject.Parse(json);
                JObjectReader jsonReader = new JObjectReader(jsonObject);
                result.Code = (int)jsonObject["code"];
                result.Message = (string)jsonObject["msg"];
                if (result.Code == (int)SYRERIX.User.StatusCode.OK)
                {
                    JObject dataNode = (JObject)jsonObject["data"];
                    JObject userNode = (JObject)dataNode["user"];

                    // A missing user node is what Api and User detect through a non-null UnionId.
                    if (userNode != null)
                    {
                        // Direct casts throw when a field is absent or null. Only token and age go
                        // through JObjectReader and can end up null.
                        Models.Account account = new Models.Account
                        {
                            RewriteCount = (int)userNode["rewrite_number"],
                            Token = jsonReader.ReadString("data.token"),
                            Id = (uint)userNode["id"],
                            WeChat = (string)userNode["wechat"],
                            Gender = (int)userNode["sex"],
                            Age = jsonReader.ReadInt32("data.user.age"),
                            Mobile = (string)userNode["mobile"],
                            Role = (string)userNode["identity_type"],
                            RealName = (string)userNode["realname"],
                            Avatar = (string)userNode["avatar"],
                            Status = (bool)userNode["status"],
                            IsVip = (bool)userNode["is_vip"],
                        };

                        result.Data = account;
                    }
                    else
                    {
                        result.Data = new Models.Account
                        {
                            UnionId = (string)dataNode["unionid"],
                        };
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Errrrrr....\n\n\n\n" + e.Message);
                // Overwrites any code already copied, so a reply with code 1 but a bad user object
                // still ends as Failure.
                result.Code = (int)SYRERIX.User.StatusCode.Failure;
                result.Message = e.Message;
            }

            return result;
        }
    }
}
