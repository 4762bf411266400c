/*
 * Payload carrying only out_trade_no, read by TranslatePlaceOrderResponse.
 */
namespace SYRERIX.User.Models
{
    public class SimpleNoObject
    {
        public string out_trade_no { get; set; }
    }
}
