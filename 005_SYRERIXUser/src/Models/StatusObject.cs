/*
 * Order status payload from TranslateOrderStatusResponse: an integer status plus out_trade_no.
 */
namespace SYRERIX.User.Models
{
    public class StatusObject
    {
        public int status { get; set; }
        public string out_trade_no { get; set; }
    }
}
