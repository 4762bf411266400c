/*
 * Provides the base class for reply parsers and a small path reader over a parsed JSON object.
 */
using System;

using Newtonsoft.Json.Linq;

namespace SYRERIX.User.Transforms
{
    public abstract class Transform<T, P> where P : Transform<T, P>,new()
    {
        /// <summary>
        /// The default result has a null Code, so IsOK is false unless a subclass overrides this.
        /// </summary>
        public virtual Result<T> Translate(String json)
        {
            return new Result<T>();
        }

        /// <summary>
        /// Builds a new P on every read; nothing is cached.
        /// </summary>
        public static P Instance
        {
            get { return new P(); }
        }
    }

    public class JObjectReader
    {
        private JObject mObj;

        public JObjectReader(JObject obj)
        {
            this.mObj = obj;
        }

        public int? ReadInt32(String path)
        {
            JToken token = this.mObj.SelectToken(path);
            // Missing paths and explicit JSON nulls both give null. Any other value is cast and
            // throws if it can't be converted.
            if (token == null || token.Type == JTokenType.Null)
            {
                return null;
            }
            return (int)token;
        }

        public String ReadString(String path)
        {
            JToken token = this.mObj.SelectToken(path);
            if (token == null || token.Type == JTokenType.Null)
            {
                return null;
            }
            return (String)token;
        }
    }
}
