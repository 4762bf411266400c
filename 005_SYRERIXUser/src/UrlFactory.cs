/*
 * Holds the server base address and the relative endpoint paths that Api posts to.
 */
using System;

namespace SYRERIX.User
{
    public class UrlFactory
    {
        public static readonly String LEGAL_TERMS_OF_SERVICE = "http://youtube.com";
        public static readonly String LEGAL_PRIVACY_POLICY = "http://stackoverflow.com";
        /// <summary>
        /// Read once, when the class is first used, so setting SYRERIX_API_BASE later has no
        /// effect.
        /// </summary>
        public static readonly String API_BASE = Environment.GetEnvironmentVariable("SYRERIX_API_BASE") ?? "http://api.example";
        /// <summary>
        /// Each path starts with '/', so HttpClient resolves it from the root of the base host. Any
        /// path segment in API_BASE is dropped, so a base ending in /v1 loses that segment.
        /// </summary>
        public static readonly String API_LOGIN = "/api/front/login";
        public static readonly String API_GETRESOURCES = "/api/front/getMaterial";
        public static readonly String API_COLLECT = "/api/front/materialCollect";
        public static readonly String API_REWRITE = "/api/front/rewrite";
        public static readonly String API_CHANGEPASSWORD = "/api/front/passwordUpdate";
        public static readonly String API_REQUESTVERIFYCODE = "/api/front/getMessCode";
        public static readonly String API_UPDATEINFO = "/api/front/userInfoUpdate";
        public static readonly String API_FAVORITES = "/api/front/collectList";
        public static readonly String API_SEARCH_FAVORITES = "/api/front/collectSearch";
        public static readonly String API_WRITE_MEMO = "/api/front/materialRemark";
        public static readonly String API_GET_USERINFO = "/api/front/getUserInfo";
        /// <summary>
        /// The rewrite and purchase endpoints sit under /api/frontword, while payment and order
        /// status sit directly under /api.
        /// </summary>
        public static readonly String API_REWRITE_TEXT = "/api/frontword/rewrite";
        public static readonly String API_REWRITE_GOODS = "/api/frontword/byteTypes";
        public static readonly String API_REWRITE_PLACEORDER = "/api/frontword/buyByteNumber";
        public static readonly String API_WECHAT_PAY = "/api/wxPay";
        public static readonly String API_ALIPAY = "/api/alipay";
        public static readonly String API_REWRITE_ORDER_STATUS = "/api/queryOrderStatus";
    }
}
