/*
 * Payload of TranslateWechatPayResponse: an out_trade_no and a wx_code_url string.
 */
namespace SYRERIX.User.Models
{
    public class WechatPayObject
    {
        public string out_trade_no { get; set; }
        public string wx_code_url { get; set; }
    }
}
