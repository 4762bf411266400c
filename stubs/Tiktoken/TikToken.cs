// Stand-in API: ChatGPTViewModel counts tokens through TikToken.EncodingForModel(model) and
// Encode(text, allowedSpecial, disallowedSpecial).Count; the served Tiktoken package does the
// counting under another API, and this class hands each call on to it.
using System.Collections.Generic;
using System.Linq;

namespace Tiktoken
{
    public class TikToken
    {
        private readonly Encoder encoder;

        private TikToken(Encoder encoder)
        {
            this.encoder = encoder;
        }

        public static TikToken EncodingForModel(string model)
        {
            return new TikToken(ModelToEncoder.For(model));
        }

        /// <summary>
        /// Special tokens named in allowedSpecial are encoded as such; disallowedSpecial is taken for the callers' signature, which pass null.
        /// </summary>
        public List<int> Encode(string text, IReadOnlyCollection<string> allowedSpecial, IReadOnlyCollection<string> disallowedSpecial)
        {
            var tokens = allowedSpecial == null ? encoder.Encode(text) : encoder.EncodeWithAllowedSpecial(text, allowedSpecial);
            return tokens.ToList();
        }
    }
}
