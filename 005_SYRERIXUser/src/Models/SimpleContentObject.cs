/*
 * Single-string payload that TranslateRewriteResponse returns as its data.
 */
namespace SYRERIX.User.Models
{
    public class SimpleContentObject
    {
        public string content { get; set; }
    }
}
