/*
 * Wraps each server endpoint of the user service as a method that puts its arguments into a JSON
 * body, posts it through one shared NetworkSession, and turns the reply into a Result. A 200 reply
 * goes to a transform that reads the business code and data. Any other status, or a request that
 * throws, becomes a Failure Result carrying the session's error text. Login and LoginResolution
 * store the returned token in the session, so later calls send it in the XX-Token header. User
 * reaches these calls through the singleton Instance.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SYRERIX.User.Models;
using SYRERIX.User.Transforms;

namespace SYRERIX.User
{
    public class Api
    {
        private static Api mInstance;

        /// <summary>
        /// Creates one Api on first access and returns that same object afterwards. Calls made
        /// through User.Instance therefore share the token stored at login.
        /// </summary>
        public static Api Instance
        {
            get { return mInstance ?? (mInstance = new Api()); }
        }

        /// <summary>
        /// Owns the HttpClient, its base address and its default headers. Every request and the
        /// stored token go through this one object.
        /// </summary>
        private NetworkSession session;
        /// <summary>
        /// Forwards to the session, which invokes the action with one line for each POST that does
        /// not end in 200.
        /// </summary>
        public void SetLogger(Action<string> action)
        {
            this.session.Logger = action;
        }

        public Api()
        {
            // The base address comes from UrlFactory.API_BASE, which is read once from the
            // environment or falls back to its default.
            this.session = new NetworkSession(UrlFactory.API_BASE);
        }

        /// <summary>
        /// The session's client, with its base address and XX- headers, for calls that stream.
        /// </summary>
        public System.Net.Http.HttpClient GetHttpClient()
        {
            return this.session.HttpClient;
        }

        /// <summary>
        /// Builds the failure shape used by every method below: Code 0 (Failure), the given text as
        /// Message, and Data left at its default.
        /// </summary>
        private Result<T> BuildErrorResult<T>(String message)
        {
            return new Result<T>()
            {
                Code = (int)StatusCode.Failure,
                Message = message
            };
        }

        /// <summary>
        /// Parses a login reply obtained elsewhere and sends no request. A token is stored only
        /// when the reply is OK and carries a user. The Account transform signals a user by leaving
        /// UnionId null, so a reply holding only a unionid stores nothing.
        /// </summary>
        public Result<Models.Account> LoginResolution(String body)
        {
            Result<Models.Account> result = new Transforms.Account().Translate(body);
            if (result.Code == (int)StatusCode.OK && result.Data.UnionId == null)
            {
                this.session.Token = result.Data.Token;
            }
            return result;
        }

        /// <summary>
        /// The Phone type sends the value as a password to API_LOGIN. Any other type sends it as an
        /// SMS code to a separate literal path. Both replies are parsed by the same Account
        /// transform.
        /// </summary>
        public async Task<Result<Models.Account>> Login(String phone, String passwordOrSMSCode, LoginType type)
        {
            Response response;

            if (type == LoginType.Phone)
            {
                response = await this.session.Post(UrlFactory.API_LOGIN, new JObject { { "mobile", phone }, { "password", passwordOrSMSCode } }.ToString());
            }
            else
            {
                response = await this.session.Post("/api/front/messLogin", new JObject { { "mobile", phone }, { "code", passwordOrSMSCode } }.ToString());
            }

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var result = new Transforms.Account().Translate(response.Body);
                if (result.Code == (int)StatusCode.OK)
                {
                    // Unlike LoginResolution, this stores the token on every OK reply. That
                    // includes a reply holding only a unionid, in which case the value is null.
                    this.session.Token = result.Data.Token;
                }
                return result;
            }

            return BuildErrorResult<Models.Account>(response.Error.ToString());
        }

        public async Task<Result<ResourceList>> GetResources(ResourceType type, int? tagId, int page = 1, int pagesize = 20, String keyword = null)
        {
            // material_type carries the server string from Utils.ResourceTypeToString, and page
            // and pagesize are sent as given.
            var response = await this.session.Post(UrlFactory.API_GETRESOURCES, new JObject { { "page", page }, { "pagesize", pagesize }, { "keyword", keyword }, { "tag_id", tagId }, { "material_type", Utils.ResourceTypeToString(type) } }.ToString());

            if (response.StatusCode == HttpStatusCode.OK)
            {
                var result = Transform<ResourceList, ResourcesList>.Instance.Translate(response.Body);
                if (result.Data != null)
                {
                    // The server's TotalPage holds the item count, and this line turns it into a
                    // page count. Example: 45 items with pagesize 20 gives ceil(2.25) = 3.
                    result.Data.TotalPage = (int)Math.Ceiling((double)result.Data.TotalPage / pagesize);
                }
                return result;
            }

            return BuildErrorResult<ResourceList>(response.Error.ToString());
        }

        public async Task<Result<SimpleIdObject>> CollectResource(ResourceType type, int id)
        {
            var response = await this.session.Post(UrlFactory.API_COLLECT, new JObject { { "material_type", Utils.ResourceTypeToString(type) }, { "id", id } }.ToString());

            if (response.StatusCode == HttpStatusCode.OK)
            {
                // The helper receives this Api and the raw body and builds the Result itself. The
                // business success code is judged there, not here.
                return TransformHelper.TranslateCollectResponse(this, response.Body);
            }

            return BuildErrorResult<SimpleIdObject>(response.Error.ToString());
        }

        public async Task<Result<SimpleContentObject>> ReWrite(int id)
        {
            // Rewrites a stored resource by id. RewriteExtr below rewrites supplied text through a
            // different endpoint, and both replies go through the same transform.
            var response = await this.session.Post(UrlFactory.API_REWRITE, new JObject { { "res_id", id } }.ToString());

            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateRewriteResponse(this, response.Body);
            }

            return BuildErrorResult<SimpleContentObject>(response.Error.ToString());
        }
        public async Task<Result<SimpleContentObject>> RewriteExtr(String content)
        {
            var response = await this.session.Post(UrlFactory.API_REWRITE_TEXT, new JObject { { "content", content } }.ToString());

            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateRewriteResponse(this, response.Body);
            }

            return BuildErrorResult<SimpleContentObject>(response.Error.ToString());
        }

        /// <summary>
        /// Unlike the other methods, this fetches url as given with GET and writes it to localPath.
        /// Success yields Code OK with no data.
        /// </summary>
        public async Task<Result<NullData>> Download(string url, String localPath)
        {
            var response = await this.session.Download(url, localPath);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return new Result<NullData>
                {
                    Code = (int)StatusCode.OK
                };
            }
            return BuildErrorResult<NullData>(response.Error.ToString());
        }

        public async Task<Result<SimpleIdObject>> ChangePassword(String original, String newpwd)
        {
            // The body keys don't follow the parameter order: newpwd goes to new_password and
            // original goes to ori_password.
            var response = await this.session.Post(UrlFactory.API_CHANGEPASSWORD, new JObject { { "new_password", newpwd }, { "ori_password", original } }.ToString());

            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateChangePasswordResponse(this, response.Body);
            }

            return BuildErrorResult<SimpleIdObject>(response.Error.ToString());
        }

        public async Task<Result<NullData>> RequestVerifyCode(String mobile, SMS_Type type)
        {
            // mess_type tells the server which flow the code is for, using the strings from
            // Utils.SMSTypeToString.
            var response = await this.session.Post(UrlFactory.API_REQUESTVERIFYCODE, new JObject { { "mobile", mobile }, { "mess_type", Utils.SMSTypeToString(type) } }.ToString());

            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateNullDataResponse(this, response.Body);
            }

            return BuildErrorResult<NullData>(response.Error.ToString());
        }

        public async Task<Result<NullData>> UpdateInformation(String fullname, String mobile, String verifyCode, String wechat)
        {
            // mess_type is always sent as the SignUp value, 'szt_register', whatever flow produced
            // verifyCode.
            var response = await this.session.Post(UrlFactory.API_UPDATEINFO, new JObject { { "realname", fullname }, { "mobile", mobile }, { "wechat", wechat}, { "code", verifyCode }, {"mess_type", Utils.SMSTypeToString(SMS_Type.SignUp) } }.ToString());

            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateNullDataResponse(this, response.Body);
            }

            return BuildErrorResult<NullData>(response.Error.ToString());
        }

        public async Task<Result<ResourceCategoryList>> GetFavorites()
        {
            // Sends an empty string rather than '{}', which Post still labels as application/json.
            var response = await this.session.Post(UrlFactory.API_FAVORITES, "");
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateFavoritesResponse(this, response.Body);
            }

            return BuildErrorResult<ResourceCategoryList>(response.Error.ToString());
        }

        public async Task<Result<ResourceList>> SearchFavorites(String keyword, int page = 1, int pagesize = 20, ResourceType? type = null)
        {
            // material_type is added only when type is given, so a null type leaves that key out
            // of the body.
            var json = new JObject { { "page", page }, { "keyword", keyword }, { "pagesize", pagesize } };
            if (type != null)
            {
                json["material_type"] = Utils.ResourceTypeToString(type.Value);
            }

            var response = await this.session.Post(UrlFactory.API_SEARCH_FAVORITES, json.ToString());
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var result = TransformHelper.TranslateResourceList(this, response.Body, false);
                if (result.Data != null)
                {
                    // TotalPage arrives as the item count, so it is saved in TotalCount before
                    // being converted. Example: 41 items with pagesize 20 gives TotalCount 41 and
                    // TotalPage 3.
                    result.Data.TotalCount = result.Data.TotalPage;
                    result.Data.TotalPage = (int)Math.Ceiling((double)result.Data.TotalPage / pagesize);

                    // The list comes from the favorites search endpoint, so every returned item is
                    // marked IsCollect here.
                    foreach (Resource r in result.Data.Resources)
                    {
                        r.IsCollect = true;
                    }
                }

                return result;
            }

            return BuildErrorResult<ResourceList>(response.Error.ToString());
        }

        public async Task<Result<SimpleIdObject>> WriteMemo(String content, int id, ResourceType type)
        {
            var response = await this.session.Post(UrlFactory.API_WRITE_MEMO, new JObject { { "material_type", Utils.ResourceTypeToString(type) }, { "id", id }, { "content", content } }.ToString());
            if (response.StatusCode == HttpStatusCode.OK)
            {
                // Reuses the change-password transform, which yields a SimpleIdObject result.
                return TransformHelper.TranslateChangePasswordResponse(this, response.Body);
            }

            return BuildErrorResult<SimpleIdObject>(response.Error.ToString());
        }

        public async Task<Result<RewriteGoods>> GetGoods()
        {
            var response = await this.session.Post(UrlFactory.API_REWRITE_GOODS, "");
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateRewriteGoodsResponse(this, response.Body);
            }

            return BuildErrorResult<RewriteGoods>(response.Error.ToString());
        }

        public async Task<Result<SimpleNoObject>> RewritePlaceOrder(String good,int price)
        {
            // price is in hundredths and is sent as a decimal number: 1990 becomes 19.9.
            var response = await this.session.Post(UrlFactory.API_REWRITE_PLACEORDER, new JObject {
                 { "word_number", good }, {"price", price / 100.0 }
            }.ToString());

            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslatePlaceOrderResponse(this, response.Body);
            }

            return BuildErrorResult<SimpleNoObject>(response.Error.ToString());
        }

        public async Task<Result<StatusObject>> GetOrderStatus(String orderNo)
        {
            var response = await this.session.Post(UrlFactory.API_REWRITE_ORDER_STATUS, new JObject { { "out_trade_no", orderNo } }.ToString());

            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateOrderStatusResponse(this, response.Body);
            }

            return BuildErrorResult<StatusObject>(response.Error.ToString());
        }

        public async Task<Result<WechatPayObject>> WechatPay(String orderNo)
        {
            var response = await this.session.Post(UrlFactory.API_WECHAT_PAY, new JObject { { "out_trade_no", orderNo } }.ToString());
            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateWechatPayResponse(this, response.Body);
            }

            return BuildErrorResult<WechatPayObject>(response.Error.ToString());
        }

        /// <summary>
        /// Returns the raw reply body on 200 and null otherwise. There is no Result wrapper and no
        /// error text, so callers test for null.
        /// </summary>
        public async Task<String> AliPay(String orderNo)
        {
            var response = await this.session.Post(UrlFactory.API_ALIPAY, new JObject { { "out_trade_no", orderNo } }.ToString());
            if(response.StatusCode == HttpStatusCode.OK)
            {
                return response.Body;
            }
            return null;
        }

        public async Task<Result<NullData>> BindPhone(String phone,String uid,string code)
        {
            // uid is sent as unionid, the same key the Account transform reads when a login reply
            // has no user.
            var response = await this.session.Post("/api/front/bindMobile", new JObject {{"unionid", uid}, { "mobile", phone }, { "code", code } }.ToString());

            if (response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateNullDataResponse(this, response.Body);
            }

            return BuildErrorResult<NullData>(response.Error.ToString());
        }

        /// <summary>
        /// Posts an empty body. User.UpdateInfo reads only the rewrite count from this result.
        /// </summary>
        public async Task<Result<UserInfo>> GetUserInfo()
        {
            var response = await this.session.Post(UrlFactory.API_GET_USERINFO, "");
            if(response.StatusCode == HttpStatusCode.OK)
            {
                return TransformHelper.TranslateInternalResponse<UserInfo>(this, response.Body);
            }

            return BuildErrorResult<UserInfo>(response.Error.ToString());
        }

    }
}
