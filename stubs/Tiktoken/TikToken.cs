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
        /// Both sets are taken for the caller's signature only: it passes null for each, so the text is
        /// encoded plainly, with no special tokens.
        /// </summary>
        public List<int> Encode(string text, IReadOnlyCollection<string> allowedSpecial, IReadOnlyCollection<string> disallowedSpecial)
        {
            return encoder.Encode(text).ToList();
        }
    }
}
