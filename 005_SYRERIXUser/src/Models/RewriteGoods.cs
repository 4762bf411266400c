/*
 * Goods list deserialized by TranslateRewriteGoodsResponse; each entry has word_number and price.
 */
namespace SYRERIX.User.Models
{
    public class Good
    {
        public string word_number { get; set; }
        public double price { get; set; }
    }

    public class RewriteGoods
    {
        public Good[] byteTypes;
    }
}
