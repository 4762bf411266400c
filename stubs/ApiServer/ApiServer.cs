// Stand-in for the product's web service, which cannot be had here. It answers the paths that
// SYRERIX.User posts to, from in-memory state seeded from data.json, in the JSON shapes that the
// client's transforms read. Rewrite and chat are plain text substitutions, payment is a billing
// stand-in (orders stay unpaid unless a test calls MarkPaid), and the WeChat QR sign-in page is not
// rebuilt. Run it with: mono ApiServer.exe [port], then set SYRERIX_API_BASE to the address it prints.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace SYRERIX.Stubs
{
    public class ApiServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly object gate = new object();
        private readonly JArray users, tags, resources, favorites, goods;
        private readonly JObject synonyms;
        private readonly Dictionary<string, JObject> sessions = new Dictionary<string, JObject>();
        private readonly Dictionary<string, string> codes = new Dictionary<string, string>();
        private readonly Dictionary<string, string> remarks = new Dictionary<string, string>();
        private readonly Dictionary<string, JObject> orders = new Dictionary<string, JObject>();
        private readonly Random random = new Random();
        private int nextOrder = 1;

        public string BaseAddress { get; private set; }

        public ApiServer(string dataFile)
        {
            var data = JObject.Parse(File.ReadAllText(dataFile));
            users = (JArray)data["users"];
            tags = (JArray)data["tags"];
            resources = (JArray)data["resources"];
            favorites = (JArray)data["favorites"];
            goods = (JArray)data["goods"];
            synonyms = (JObject)data["synonyms"];
        }

        public static void Main(string[] args)
        {
            var server = new ApiServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"));
            server.Start(args.Length > 0 ? int.Parse(args[0]) : 8090);
            Console.WriteLine("SYRERIX_API_BASE=" + server.BaseAddress);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(int port)
        {
            BaseAddress = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(BaseAddress + "/");
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) { return; }
                    var _ = Task.Run(() => Serve(context));
                }
            });
        }

        public void Stop()
        {
            listener.Close();
        }

        /// <summary>The code last sent by SMS to a phone for a message type, as the phone would read it.</summary>
        public string IssuedCode(string mobile, string messType)
        {
            lock (gate) { return codes.TryGetValue(mobile + "|" + messType, out var code) ? code : null; }
        }

        /// <summary>Billing stand-in: only a test marks an order paid.</summary>
        public void MarkPaid(string orderNo)
        {
            lock (gate) { orders[orderNo]["status"] = 1; }
        }

        private void Serve(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            try
            {
                if (path.StartsWith("/files/"))
                {
                    var resource = FindResource("id", int.Parse(Path.GetFileNameWithoutExtension(path)));
                    Write(context, resource == null ? 404 : 200, "application/octet-stream", resource == null ? "" : (string)resource["content"]);
                    return;
                }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                var input = body.Trim().Length == 0 ? new JObject() : JObject.Parse(body);
                JObject user;
                lock (gate) sessions.TryGetValue(context.Request.Headers["XX-Token"] ?? "", out user);
                if (path == "/api/frontword/aiGpt")
                {
                    Chat(context, user, input);
                    return;
                }
                object answer;
                lock (gate) answer = Answer(path, input, user);
                if (answer == null)
                    Write(context, 404, "text/plain", "not found");
                else
                    Write(context, 200, answer is string ? "text/html" : "application/json", answer.ToString());
            }
            catch (Exception e)
            {
                Write(context, 500, "text/plain", e.Message);
            }
        }

        private object Answer(string path, JObject input, JObject user)
        {
            switch (path)
            {
                case "/api/front/login":
                    return SignIn(users.FirstOrDefault(u => (string)u["mobile"] == (string)input["mobile"] && (string)u["password"] == (string)input["password"]), "手机号或密码错误");
                case "/api/front/messLogin":
                    return SignIn(TakeCode(input, "szt_login") ? FindUser((string)input["mobile"]) : null, "验证码错误");
                case "/api/front/getMessCode":
                    var sent = codes[input["mobile"] + "|" + input["mess_type"]] = random.Next(100000, 999999).ToString();
                    Console.WriteLine("SMS to " + input["mobile"] + ": " + sent);
                    return Ok(null);
                case "/api/front/bindMobile":
                    if (!TakeCode(input, "szt_bind")) return Fail("验证码错误");
                    var bound = FindUser((string)input["mobile"]);
                    if (bound == null) return Fail("手机号未注册");
                    bound["unionid"] = input["unionid"];
                    return Ok(null);
            }
            if (user == null) return Fail("请先登录");
            switch (path)
            {
                case "/api/front/getMaterial":
                    var type = (string)input["material_type"];
                    var tagId = (int?)input["tag_id"];
                    var found = resources.Where(r => (string)r["material_type"] == type
                        && (tagId == null || r["tags"].Values<int>().Contains(tagId.Value))
                        && Matches(r, (string)input["keyword"]));
                    var page = Page(found, input, user, false);
                    page["tags"] = new JArray(tags.Where(t => (string)t["material_type"] == type).Select(t => new JObject { { "tag_id", t["tag_id"] }, { "title", t["title"] } }));
                    return Ok(page);
                case "/api/front/materialCollect":
                    var favorite = FindFavorite(user, (string)input["material_type"], (int)input["id"]);
                    if (favorite != null) favorite.Remove();
                    else favorites.Add(new JObject { { "mobile", user["mobile"] }, { "material_type", input["material_type"] }, { "id", input["id"] } });
                    return Ok(new JObject { { "id", input["id"] } });
                case "/api/front/collectList":
                    return Ok(new JObject { { "collects", new JArray(favorites.Where(f => (string)f["mobile"] == (string)user["mobile"])
                        .GroupBy(f => (string)f["material_type"]).Select(g => new JObject { { "material_type", g.Key }, { "num", g.Count() } })) } });
                case "/api/front/collectSearch":
                    var kind = (string)input["material_type"];
                    return Ok(Page(favorites.Where(f => (string)f["mobile"] == (string)user["mobile"] && (kind == null || (string)f["material_type"] == kind))
                        .Select(f => FindResource("id", (int)f["id"])).Where(r => Matches(r, (string)input["keyword"])), input, user, true));
                case "/api/front/materialRemark":
                    remarks[user["mobile"] + "|" + input["material_type"] + "|" + input["id"]] = (string)input["content"];
                    return Ok(new JObject { { "id", input["id"] } });
                case "/api/front/rewrite":
                    var source = FindResource("res_id", (int)input["res_id"]);
                    return source == null ? Fail("资源不存在") : Rewrite(user, (string)source["content"]);
                case "/api/frontword/rewrite":
                    return Rewrite(user, (string)input["content"]);
                case "/api/front/passwordUpdate":
                    if ((string)user["password"] != (string)input["ori_password"]) return Fail("原密码错误");
                    user["password"] = input["new_password"];
                    return Ok(new JObject { { "id", user["id"] } });
                case "/api/front/userInfoUpdate":
                    if (!TakeCode(input, (string)input["mess_type"])) return Fail("验证码错误");
                    user["realname"] = input["realname"];
                    user["mobile"] = input["mobile"];
                    user["wechat"] = input["wechat"];
                    return Ok(null);
                case "/api/front/getUserInfo":
                    return Ok(new JObject { { "userinfo", new JObject { { "is_vip", user["is_vip"] }, { "rewrite_number", user["rewrite_number"] } } } });
                case "/api/frontword/byteTypes":
                    return Ok(new JObject { { "byteTypes", goods } });
                case "/api/frontword/buyByteNumber":
                    var good = goods.FirstOrDefault(g => (string)g["word_number"] == (string)input["word_number"] && Math.Abs((double)g["price"] - (double)input["price"]) < 0.001);
                    if (good == null) return Fail("商品不存在");
                    var orderNo = "SO" + (nextOrder++).ToString("D8");
                    orders[orderNo] = new JObject { { "out_trade_no", orderNo }, { "status", 0 }, { "mobile", user["mobile"] }, { "word_number", good["word_number"] }, { "price", good["price"] } };
                    return Ok(new JObject { { "out_trade_no", orderNo } });
                case "/api/wxPay":
                    var order = FindOrder(input);
                    return order == null ? Fail("订单不存在") : Ok(new JObject { { "out_trade_no", order["out_trade_no"] }, { "wx_code_url", "weixin://wxpay/bizpayurl?pr=" + order["out_trade_no"] } });
                case "/api/alipay":
                    var aliOrder = FindOrder(input);
                    return aliOrder == null ? (object)Fail("订单不存在") : "<html><body><p>" + aliOrder["out_trade_no"] + "</p><p>" + aliOrder["price"] + "</p></body></html>";
                case "/api/queryOrderStatus":
                    var queried = FindOrder(input);
                    return queried == null ? Fail("订单不存在") : Ok(new JObject { { "status", queried["status"] }, { "out_trade_no", queried["out_trade_no"] } });
            }
            return null;
        }

        private JObject SignIn(JToken user, string error)
        {
            if (user == null) return Fail(error);
            var token = Guid.NewGuid().ToString("N");
            sessions[token] = (JObject)user;
            return Ok(new JObject
            {
                { "token", token },
                { "user", new JObject { { "id", user["id"] }, { "rewrite_number", user["rewrite_number"] }, { "wechat", user["wechat"] }, { "sex", 0 }, { "age", null },
                    { "mobile", user["mobile"] }, { "identity_type", "teacher" }, { "realname", user["realname"] }, { "avatar", "" }, { "status", true }, { "is_vip", user["is_vip"] } } }
            });
        }

        private JObject Rewrite(JObject user, string text)
        {
            if ((int)user["rewrite_number"] < text.Length) return Fail("改写字数不足");
            user["rewrite_number"] = (int)user["rewrite_number"] - text.Length;
            return Ok(new JObject { { "content", Substitute(text) } });
        }

        private string Substitute(string text)
        {
            foreach (var pair in synonyms.Properties()) text = text.Replace(pair.Name, (string)pair.Value);
            return text;
        }

        private void Chat(HttpListenerContext context, JObject user, JObject input)
        {
            var question = (string)input["messages"].Last(m => (string)m["role"] == "user")["content"];
            JObject result;
            lock (gate) result = user == null ? Fail("请先登录") : Rewrite(user, question);
            if ((int)result["code"] != 1)
            {
                Write(context, 403, "application/json", result.ToString());
                return;
            }
            var answer = (string)result["data"]["content"];
            context.Response.SendChunked = true;
            using (var writer = new StreamWriter(context.Response.OutputStream, new UTF8Encoding(false)))
            {
                for (int i = 0; i < answer.Length; i += 4)
                {
                    writer.WriteLine(new JObject { { "delta", new JObject { { "content", answer.Substring(i, Math.Min(4, answer.Length - i)) } } } }.ToString(Newtonsoft.Json.Formatting.None));
                    writer.Flush();
                }
            }
        }

        private JObject Page(IEnumerable<JToken> found, JObject input, JObject user, bool withType)
        {
            var all = found.ToList();
            int page = (int?)input["page"] ?? 1, size = (int?)input["pagesize"] ?? 20;
            return new JObject { { "total", all.Count }, { "resources", new JArray(all.Skip((page - 1) * size).Take(size).Select(r =>
            {
                var key = user["mobile"] + "|" + r["material_type"] + "|" + r["id"];
                var item = new JObject { { "id", r["id"] }, { "res_id", 1000 + (int)r["id"] }, { "title", r["title"] }, { "file_title", r["title"] + "." + r["file_suffix"] },
                    { "file_suffix", r["file_suffix"] }, { "file_url", BaseAddress + "/files/" + r["id"] + "." + r["file_suffix"] }, { "file_cover", BaseAddress + "/files/" + r["id"] + ".png" },
                    { "content", r["content"] }, { "is_collect", FindFavorite(user, (string)r["material_type"], (int)r["id"]) != null },
                    { "is_remark", remarks.ContainsKey(key) }, { "remark_content", remarks.TryGetValue(key, out var remark) ? remark : "" } };
                if (withType) item["material_type"] = r["material_type"];
                return item;
            })) } };
        }

        private static bool Matches(JToken resource, string keyword)
        {
            return string.IsNullOrEmpty(keyword) || ((string)resource["title"]).Contains(keyword);
        }

        private bool TakeCode(JObject input, string messType)
        {
            var key = input["mobile"] + "|" + messType;
            if (!codes.TryGetValue(key, out var code) || code != (string)input["code"]) return false;
            codes.Remove(key);
            return true;
        }

        private JObject FindUser(string mobile) => (JObject)users.FirstOrDefault(u => (string)u["mobile"] == mobile);

        private JToken FindResource(string key, int id) => resources.FirstOrDefault(r => (key == "id" ? (int)r["id"] : 1000 + (int)r["id"]) == id);

        private JToken FindFavorite(JObject user, string type, int id) =>
            favorites.FirstOrDefault(f => (string)f["mobile"] == (string)user["mobile"] && (string)f["material_type"] == type && (int)f["id"] == id);

        private JObject FindOrder(JObject input) => orders.TryGetValue((string)input["out_trade_no"] ?? "", out var order) ? order : null;

        private static JObject Ok(JToken data) => new JObject { { "code", 1 }, { "msg", "ok" }, { "data", data } };

        private static JObject Fail(string message) => new JObject { { "code", 0 }, { "msg", message }, { "data", null } };

        private static void Write(HttpListenerContext context, int status, string type, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            context.Response.StatusCode = status;
            context.Response.ContentType = type + "; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
