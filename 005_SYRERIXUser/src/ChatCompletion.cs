/*
 * Streams a chat reply from an HTTP POST. The constructor only stores the client, URL and JSON
 * body; Start sends the request and keeps the response stream open behind a StreamReader;
 * IsComplete and Read then work line by line on that reader, so Start must finish before either is
 * called. Read strips "<br>" from each non-empty line and parses it as JSON for delta.content.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SYRERIX.User
{
    public class ChatCompletion
    {
        private HttpClient _httpClient;
        private string _url;
        private string _payload;

        private Stream _stream;
        private StreamReader reader;


        public ChatCompletion(HttpClient httpClient,string url,string payload)
        {            

            _httpClient = httpClient;
            _url = url;
            _payload = payload;
  
        }

        public async Task<bool> Start()
        {

            var reqParams = new StringContent( _payload);
            reqParams.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            var request = new HttpRequestMessage(HttpMethod.Post, _url)
            {
                Content = reqParams
            };

            // 发送请求，并获取响应流
            var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
            // ResponseHeadersRead lets SendAsync return once headers arrive, so the body can be
            // read as it streams; a non-success status throws here, before any reader exists.
            response.EnsureSuccessStatusCode();

            // 注意：这里我们不读取整个内容，而是获取流
            var stream = await response.Content.ReadAsStreamAsync();

            _stream = stream;

            reader = new StreamReader(_stream);

            return true;
        }

        public bool IsComplete()
        {
            return reader.EndOfStream;
        }

        public async Task<string> Read()
        {
            
            string ret = "";
            // At end of stream this is null, and an empty line is also skipped, so both give "".
            var line = await reader.ReadLineAsync();
            if (line != null && line.Length > 0)
            {
                var line2 = line.Replace("<br>", "");
                try
                {
                    JObject o = JObject.Parse(line2);

                    // A line that is not JSON, or has no delta object, throws and is caught below,
                    // so Read returns "" rather than failing.
                    ret = (string)o["delta"]["content"];                  
                }
                catch (Exception)
                {
                  
                }             
            }
            return ret;
        } 
    }
}
