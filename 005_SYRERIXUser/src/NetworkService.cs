/*
 * Does the raw HTTP work for Api: one HttpClient with a base address and custom headers sends JSON
 * POSTs and file downloads. Each call returns a Response instead of throwing. The status is copied
 * from the reply and the body is read only on 200, while failures and exceptions leave text in
 * Error. Setting Token rewrites the XX-Token default header, so it affects every later request on
 * this client.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Net;

namespace SYRERIX.User
{
    /// <summary>
    /// When the request throws, StatusCode stays at 0 and only Error is set.
    /// </summary>
    public class Response
    {
        public HttpStatusCode StatusCode { get; set; }

        // if success
        public String Body { get; set; }
        // if failed
        public String Error { get; set; }
    }

    public class NetworkSession
    {
        readonly HttpClient httpClient;
        private string _token;
        public Action<String> Logger { get; set; }
        /// <summary>
        /// The value is static and read in the constructor, so changing it affects only sessions
        /// created afterwards.
        /// </summary>
        public static string AppType = "lwzs";

        public HttpClient HttpClient { get { return this.httpClient; } }

        public NetworkSession(String baseUrl)
        {
            this.httpClient = new HttpClient();
            this.httpClient.BaseAddress = new Uri(baseUrl);
            this.httpClient.DefaultRequestHeaders.Add("XX-App-Type", AppType);
        }

        public string Token
        {
            get
            {
                return _token;
            }

            // Any existing value is removed first, because Add would append a second XX-Token
            // value instead of replacing it.
            set
            {
                _token = value;
                if (this.httpClient.DefaultRequestHeaders.Contains("XX-Token"))
                {
                    this.httpClient.DefaultRequestHeaders.Remove("XX-Token");
                }
                this.httpClient.DefaultRequestHeaders.Add("XX-Token", _token);
            }
        }

        public async Task<Response> Post(String url, String payload)
        {
            Response response = new Response();

            var stringContent = new StringContent(payload);
            // Starts as InternalServerError so that a request which throws before any reply still
            // counts as not OK in the finally block. Such a request is logged as
            // InternalServerError[500].
            HttpStatusCode statusCode = HttpStatusCode.InternalServerError;
            stringContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            try
            {
                var httpResponse = await this.httpClient.PostAsync(url, stringContent);
                response.StatusCode = httpResponse.StatusCode;
                statusCode = httpResponse.StatusCode;
                // Only exactly 200 counts as success. Other 2xx codes go to Error as their status
                // name.
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    var respBody = await httpResponse.Content.ReadAsStringAsync();
                    response.Body = respBody;
                }
                else
                {
                    response.Error = response.StatusCode.ToString();
                }
            }
            catch (Exception e)
            {
                response.Error = e.Message;
            }
            finally
            {
                // Runs for error statuses and exceptions alike. The log line has the form 'POST
                // NotFound[404] : ' followed by the path.
                if(statusCode != HttpStatusCode.OK)
                {
                    var reportMsg = $"POST {statusCode}[{(int)statusCode}] : {url}";
                    Logger?.Invoke(reportMsg);
                }
            }

            return response;
        }

        public async Task<Response> Download(string url, String localPath)
        {
            Response response = new Response();

            try
            {
                // new Uri(url) needs an absolute address, so the base address is not applied. A
                // relative url throws and ends in Error, and no log line is written.
                var httpResponse = await this.httpClient.GetAsync(new Uri(url));
                response.StatusCode = httpResponse.StatusCode;
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    // FileMode.Create overwrites any existing file, and the stream is closed
                    // before the method returns.
                    using (var fs = new FileStream(localPath, FileMode.Create))
                    {
                        await httpResponse.Content.CopyToAsync(fs);
                    }
                }
                else
                {
                    response.Error = response.StatusCode.ToString();
                }
            }
            catch (Exception e)
            {
                response.Error = e.Message;
            }

            return response;
        }
    }
}
