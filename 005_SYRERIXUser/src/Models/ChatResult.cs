using System;

namespace SYRERIX.User.Models
{
    /// <summary>
    /// Holds one complete, non-streamed answer with its choices and token usage.
    /// </summary>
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
}
