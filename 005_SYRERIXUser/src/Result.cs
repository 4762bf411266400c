/*
 * Defines the business-level reply wrapper returned by every Api call: a nullable Code, a message
 * and typed Data. Code 1 means OK and 0 means Failure.
 */
using System.Net.Http;

namespace SYRERIX.User
{
    public class NullData{}
    // 业务级状态码
    public enum StatusCode : int
    {
        OK = 1, // 业务逻辑顺利执行
        Failure = 0, // 业务上的失败
    }

    // 业务级返回
    public class Result<T>
    {
        public int? Code { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// These lower-case aliases read and write the same values as Code and Message.
        /// </summary>
        public int? code
        {
            get
            {
                return Code;
            }
            set
            {
                Code = value;
            }
        }

        public string msg
        {
            get
            {
                return Message;
            }
            set
            {
                Message = value;
            }
        }

        public T Data { get; set; }

        public bool IsOK()
        {
            return this.Code == (int)StatusCode.OK;
        }
    }
}
