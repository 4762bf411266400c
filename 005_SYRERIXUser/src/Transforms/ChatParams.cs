/*
 * Builds the JSON request body for a chat call and parses its reply. ChatParams holds a model name
 * and a message list that starts with a system message added by the constructor; Add appends after
 * it and Unshift inserts directly behind it. Chat.Translate reads an outer envelope of code and
 * msg, and only when code is OK parses data.res into a ChatResult.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace SYRERIX.User.Transforms
{
    public class ChatParams
    {
        public string model = "chat";

        public List<Message> messages = new List<Message>();

        public ChatParams()
        {
            messages.Add(new Message()
            {
                content = "你是一个乐于助人的助手",
                role = "system"
            });
        }

        public void Add(string role, string content)
        {
            messages.Add(new Message()
            {
                role = role,
                content = content
            });
        }

        public void Unshift(string role, string content)
        {
            // Index 1 keeps the constructor's system message first: [system, A] then Unshift(B)
            // gives [system, B, A].
            messages.Insert(1,new Message()
            {
                role = role,
                content = content
            });
        }

        public string Serialize()
        {
            // The public fields model and messages, and each Message's role and content, are
            // written under those exact names.
            return JsonConvert.SerializeObject(this);
        }

        public class Message
        {
            public string role { get; set; }
            public string content { get; set; }

        }



    }


    public class Chat: Transform<SYRERIX.User.Models.ChatResult,Chat>
    {
        /// <summary>
        /// Exceptions are caught and their text goes into Message, so a malformed reply gives a
        /// failed Result with Data null or half filled instead of throwing.
        /// </summary>
        public override Result<SYRERIX.User.Models.ChatResult> Translate(String json)
        {
            var ret = new Result<SYRERIX.User.Models.ChatResult>();
            try
            {
                var j = JObject.Parse(json);


                // A missing code key makes this cast throw, which lands in the catch as a Failure.
                ret.Code = (int)j["code"];
                ret.Message = (string)j["msg"];                           

                if (ret.Code == (int)StatusCode.OK)
                {
                    ret.Data = new SYRERIX.User.Models.ChatResult();
                    
                    // data.res holds a JSON string, not an object, so it is parsed a second time
                    // and j now points at the inner reply.
                    j = JObject.Parse((string)j["data"]["res"]);                   

                    ret.Data.Object = (string)j["object"];
                    ret.Data.Created = (uint)j["created"];
                    ret.Data.Model = (string)j["model"];

                    ret.Data.Usage = new Models.ChatUsage()
                    {
                        PromptTokens = (int)j["usage"]["prompt_tokens"],
                        CompletionTokens = (int)j["usage"]["completion_tokens"],
                        TotalTokens = (int)j["usage"]["total_tokens"]
                    };

                    var arrs = (JArray)j["choices"];                    

                    // The array is sized from the choices count, and acc fills it in the same
                    // order as the JSON array.
                    ret.Data.Choices = (new Models.ChatChoice[arrs.Count]);
                    
                    int acc = 0;
                    foreach (var tk in arrs) {
                        var cur = new Models.ChatChoice() {
                            Index = (int)tk["index"],
                            FinishReason = (string)tk["finish_reason"],

                            Message = new Models.ChatMessage() {
                                Role = (string)tk["message"]["role"],
                                Content = (string)tk["message"]["content"]
                            }
                        };

                        ret.Data.Choices[acc++] = cur;
                    }

                   

                }

                return ret;

            }
            catch (Exception e)
            {
                Console.WriteLine("Errrrrr....\n\n\n\n" + e.Message);
                ret.Code = (int)StatusCode.Failure;
                ret.Message = e.Message;
            }
            // Reached only after an exception; the success path returns inside the try.
            return ret;
        }

      
    }
}
