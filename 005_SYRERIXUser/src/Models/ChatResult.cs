/*
 * Data classes for a non-streamed chat reply, filled by Chat.Translate: a result carries reply
 * metadata, an array of choices each wrapping one role and content message, and token usage
 * counts.
 */
using System;

namespace SYRERIX.User.Models
{
    public class ChatResult
    {
        public String Object { get; set; }
        public uint Created { get; set; }
        public string Model { get; set; }

        public ChatChoice[] Choices { get; set; } 

        public ChatUsage Usage { get; set; }
    }

    public class ChatMessage
    {
        public string Role { get; set; }
        public string Content { get; set; }
    }

    public class ChatChoice
    {
        public int Index { get; set; }
        public string FinishReason { get; set; }
        public ChatMessage Message { get; set; }
    }

    public class ChatUsage
    {
        public int PromptTokens { get; set; }
        public int CompletionTokens { get; set; }
        public int TotalTokens { get; set; }
    }
}
