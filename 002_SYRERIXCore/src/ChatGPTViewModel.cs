/*
 * Runs a chat and rewrite panel from the text in Original. A rewrite sends the whole text once and
 * spends a per-user character quota. A chat appends the text to Messages, builds a token-limited
 * request from the newest messages and streams the reply into an empty assistant message on a
 * worker task. While IsChatting is true, a DispatcherTimer started in the constructor blinks a
 * cursor glyph at the end of the last message. The timer and the stream reader both lock that
 * message before editing its Content. The two chat commands either start over under a new uuid or
 * continue the history, and Dispose stops the timer.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Tiktoken;

namespace SYRERIX.Core
{
    using SYRERIX.Localization;
    using SYRERIX.User;
    using SYRERIX.User.Transforms;

    public class ChatGPTViewModel:BaseResourcesViewModel
    {
        /// <summary>
        /// The collection instance is created once and never replaced, only cleared, so views bound
        /// to it keep seeing the same object.
        /// </summary>
        public virtual ObservableCollection<MessageViewModel> Messages => messages;
        private ObservableCollection<MessageViewModel> messages = new ObservableCollection<MessageViewModel>();

        /// <summary>
        /// Ticks every 300 ms on the dispatcher of the thread that built the view model.
        /// </summary>
        private DispatcherTimer mTimer;
        public delegate void timerTick();
        /// <summary>
        /// Raised after the user and assistant messages are added, on every blink tick while
        /// chatting, and once more when a chat ends.
        /// </summary>
        public event Action MessageAdded;

        /// <summary>
        /// Toggles between 0 and 1 on each tick; 0 means the cursor glyph is shown.
        /// </summary>
        private int cursor;

        /// <summary>
        /// False from the start of a chat until it ends, then true even if the chat failed.
        /// </summary>
        private bool canChatContinuous = false;
        public bool CanChatContinuous
        {
            get => canChatContinuous;
            set
            {
                if (this.canChatContinuous == value) return;
                this.canChatContinuous = value;
                OnPropertyChanged("CanChatContinuous");
            }
        }

        private bool isChatting = false;
        public bool IsChatting
        {
            get => isChatting;
            set
            {
                if (this.isChatting == value) return;
                this.isChatting = value;
                // CanChat is derived from IsChatting, so both names are raised together.
                OnPropertyChanged("CanChat");
                OnPropertyChanged("IsChatting");
            }
        }
        public bool CanChat => !IsChatting;

        private string original;
        public string Original
        {
            get => original;
            set
            {
                if (string.Equals(this.original, value, StringComparison.Ordinal))
                    return;

                this.original = value;
                // Capacity and IsRewritable both read the length of Original, so they are
                // refreshed with it.
                OnPropertyChanged("Capacity");
                OnPropertyChanged("IsRewritable");
                OnPropertyChanged("Original");
            }
        }
        public string Capacity
        {
            get
            {
                int counter = 0;
                if (Original != null)
                    counter = Original.Length;
                // A null Original counts as 0 characters in the localized template.
                return string.Format(Localize.Get("CAPACITY"), counter);
            }
        }

        int rewriteCharacterCount = 0;
        public int RewriteCharacterCount
        {
            get => this.rewriteCharacterCount;
            set
            {
                if (this.rewriteCharacterCount == value)
                    return;
                this.rewriteCharacterCount = value;
                OnPropertyChanged("Count");
                OnPropertyChanged("RewriteCharacterCount");
            }
        }
        public string Count
        {
            get{
                int count = RewriteCharacterCount;
                return $"您可以提交 {count} 个字";
            }
        }
        
        /// <summary>
        /// The quota starts at 0 here and is only copied from the User singleton when Init is
        /// called.
        /// </summary>
        public void Init()
        {
            RewriteCharacterCount = SYRERIX.User.User.Instance.RewriteCharacterCount;
        }

        private string reWritten;
        public string ReWrittenText
        {
            get => this.reWritten;
            set
            {
                if (string.Equals(this.reWritten, value, StringComparison.Ordinal))
                    return;
                this.reWritten = value;
                OnPropertyChanged("ReWrittenText");
            }
        }

        public bool IsRewritable
        {
            get
            {
                int counter = 0;
                if (Original != null)
                    counter = Original.Length;
                // The quota is read from the User singleton, not from this view model's property,
                // which this local shadows. For example, 120 characters against a quota of 100
                // gives false, and an empty Original is never rewritable.
                int RewriteCharacterCount = SYRERIX.User.User.Instance.RewriteCharacterCount;
                return counter > 0 && (RewriteCharacterCount >= counter);
            }
        }
        public bool IsReadyToImport
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Returns null when the text is not rewritable or the request fails. On success both the
        /// local and the singleton quota drop by the text length, so a quota of 500 becomes 380
        /// after 120 characters.
        /// </summary>
        public async Task<string> Rewrite()
        {
            string rewritten = null;
            if (!IsRewritable) return rewritten;

            await RunCommand(() => IsLoading, async () =>
            {
                var rs = await Api.Instance.RewriteExtr(Original);
                if (rs.IsOK())
                {
                    RewriteCharacterCount -= Original.Length;
                    SYRERIX.User.User.Instance.RewriteCharacterCount -= Original.Length;
                    rewritten = rs.Data.content;
                    ReWrittenText = rewritten;
                }
                else
                {
                    // On failure the server message is shown, the quota is untouched and the
                    // result stays null.
                    MessageBox.Show(rs.Message, null, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            });

            return rewritten;
        }

        string uid;
        public string uuid
        {
            get => uid;
            set
            {
                if (string.Equals(this.uid, value, StringComparison.Ordinal))
                    return;

                this.uid = value;
                OnPropertyChanged("uuid");
            }
        }

        /// <summary>
        /// A single encoder for the gpt-3.5-turbo encoding, shared by cutTo and LimitTo2048Tokens.
        /// </summary>
        Tiktoken.TikToken tikToken = Tiktoken.TikToken.EncodingForModel("gpt-3.5-turbo");
        /// <summary>
        /// Grows a suffix one character at a time from the end and returns the first suffix with at
        /// least count tokens, or the whole string if none reaches it. Every suffix is encoded
        /// again, so the cost grows with the square of the length.
        /// </summary>
        private string cutTo(string str, int count)
        {
            for (int i = str.Length - 1; i > -1; i--)
            {
                string s = str.Substring(i);
                var tokens = tikToken.Encode(s, null, null);
                if (tokens.Count >= count)
                {
                    return s;
                }
            }
            return str;
        }

        // ChatGpt 最大 2048个Tokens ，用户输入+生成完不能大于 2048个Token
        // Half of them is kept for the reply, so the messages sent take at most the other half.
        private const int InputTokens = 2048 / 2;

        private ChatParams LimitTo2048Tokens()
        {
            ChatParams chatParams = new ChatParams();
            // The conversation id in uuid is sent in the model field.
            chatParams.model = uuid;
            // The count starts from the first message already in the parameters, so that message's
            // tokens are part of the input budget.
            int i = tikToken.Encode(chatParams.messages[0].content, null, null).Count;
            int idx = Messages.Count - 1;
            // Messages are taken newest first and unshifted, so the request keeps the original
            // order while older messages drop off once the budget is spent. Example: with 900
            // used and a 300-token message, only a tail of about 124 tokens is kept.
            while (i < InputTokens)
            {
                // All messages fit, so the loop ends before the budget is spent.
                if (idx < 0)
                {
                    break;
                }
                var message = Messages[idx--];
                int l = tikToken.Encode(message.Content, null, null).Count;
                string s = message.Content;
                // Only the message that crosses the budget is trimmed, and its count is re-encoded
                // from the kept tail. After that the total reaches the budget and the loop ends.
                if (i+l > InputTokens )
                {
                    s = cutTo(s, InputTokens - i);
                    l = tikToken.Encode(s, null, null).Count;
                }
                i += l;
                chatParams.Unshift(message.Role, s);
            }
            return chatParams;
        }

        public async Task LetsChat()
        {
            // An empty or null Original starts no request and leaves all state alone.
            if (Original == null || Original.Length == 0) return;
            IsChatting = true;
            CanChatContinuous = false;

            // Id is the message's index at the time it is added; ShowDetail looks messages up by
            // it.
            Messages.Add(new MessageViewModel() { Role = "user", Content = Original, Id = Messages.Count });
            // Built after the user message is added, so the request includes it, and before the
            // empty assistant placeholder, which must not be sent.
            ChatParams chatParams = LimitTo2048Tokens();

            Messages.Add(new MessageViewModel() { Role = "assistant", Content = "", Id = Messages.Count, Done = false });
            var message = Messages[Messages.Count - 1];
            string border = "▍";
            MessageAdded?.Invoke();
            bool suc = true;

            // The request and the stream read run off the UI thread; only the placeholder's
            // Content is written from here.
            await Task.Run(async () =>
            {
                string url = $"/api/frontword/aiGpt";
                var hc = Api.Instance.GetHttpClient();

                var content = new StringContent(chatParams.Serialize());
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                var req = new HttpRequestMessage(HttpMethod.Post, url) { Content = content };

                HttpResponseMessage response = null;
                try
                {
                    // ResponseHeadersRead lets the body be read as a stream while it is still
                    // arriving.
                    response = await hc.SendAsync(req, HttpCompletionOption.ResponseHeadersRead);
                    // A non-200 reply shows the body, marks the chat failed and throws to reach
                    // the outer catch.
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        suc = false;
                        var text = await response.Content.ReadAsStringAsync();
                        MessageBox.Show(text, null, MessageBoxButton.OK, MessageBoxImage.Error);
                        throw new Exception(text);
                    }

                    // The input is cleared only once the server has accepted the request.
                    Original = "";

                    var stream = await response.Content.ReadAsStreamAsync();
                    var sreader = new StreamReader(stream);

                    string line;
                    while (!sreader.EndOfStream)
                    {
                        line = await sreader.ReadLineAsync();
                        if (string.IsNullOrEmpty(line)) continue;
                        // Each non-blank line must be a JSON object with delta.content. Lines that
                        // fail to parse or lack that field are skipped and reading continues.
                        try
                        {
                            var obj = JObject.Parse(line);
                            var delta = (string)obj["delta"]["content"];

                            // The blink cursor is stripped before appending, because the timer may
                            // have added it to the end of the content. The lock keeps the timer's
                            // own strip and append from interleaving with this one.
                            lock (message)
                            {
                                message.Content = message.Content.Replace(border, "") + delta;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure of the send or the read marks the chat failed, so the
                    // placeholder is removed below.
                    suc = false;
                    response?.Content.ReadAsStringAsync();
                }
                finally
                {
                    // The response is disposed on success, failure and thrown errors alike.
                    response?.Dispose();
                }
            });
            // The quota is reread from the server after every chat, whether it succeeded or not;
            // when the server cannot be reached the shown quota stays.
            var rt = await Api.Instance.GetUserInfo();
            if (rt.IsOK())
                RewriteCharacterCount = rt.Data.userinfo.rewrite_number;

            // Clearing IsChatting stops the timer from adding the glyph, then any glyph still left
            // is stripped.
            message.Done = true;
            IsChatting = false;
            message.Content = message.Content.Replace(border, "");
            CanChatContinuous = true;
            if (!suc)
            {
                // Removes only the assistant placeholder; the user's message stays in the history.
                Messages.RemoveAt(Messages.Count - 1);
            }

            MessageAdded.Invoke();
        }


        RelayParameterizedCommand chatTo;
        public ICommand ChatTo
        {
            get
            {
                // Created once on first access. This command starts a new conversation by clearing
                // the history and assigning a fresh uuid before chatting.
                return chatTo ??
                    (chatTo = new RelayParameterizedCommand(async (parameter) =>
                    {
                        // 清空内容
                        CanChatContinuous = false;
                        Messages.Clear();
                        uuid = Guid.NewGuid().ToString();
                        await LetsChat();
                    }));
            }
        }
        RelayParameterizedCommand chatToc;

        public ICommand ChatToC
        {
            get
            {
                return chatToc ??
                    (chatToc = new RelayParameterizedCommand(async (parameter) =>
                    {
                        // Keeps the existing history and uuid, so earlier messages count toward
                        // the request's token budget.
                        if (string.IsNullOrEmpty(Original)) return;
                        await LetsChat();
                    }));
            }
        }

        private void PerformChatToc(object commandParameter)
        {
        }

        RelayParameterizedCommand buyCommand;
        /// <summary>
        /// 打开购买页面
        /// </summary>
        public ICommand BuyCommand
        {
            get
            {
                if (buyCommand == null)
                    buyCommand = new RelayParameterizedCommand(Buy);
                return buyCommand;
            }
        }
        /// <summary>
        /// Clears the SubPage of the shared PremiumViewModel, then opens the purchase window
        /// modally.
        /// </summary>
        private void Buy(object commandParameter)
        {
            Premium premium = new Premium();
            IoC.Get<PremiumViewModel>().SubPage = null;
            premium.ShowDialog();
        }

        RelayParameterizedCommand showDetailCommand;
        public ICommand ShowDetailCommand
        {
            get
            {
                return showDetailCommand ??
                    new RelayParameterizedCommand(ShowDetail);
            }
        }
        private void ShowDetail(object commandParameter)
        {
            // The parameter must be a boxed Int32 message Id. First throws if no message has that
            // Id, and the text is inserted only when IoC.Artist is set.
            var id = (Int32)commandParameter;
            var msg = Messages.First(x => x.Id == id);
            IoC.Artist?.InsertText(msg.Content);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Without this the timer keeps ticking for the life of the dispatcher.
            mTimer.Stop();
        }

        public ChatGPTViewModel()
        {
            mTimer = new DispatcherTimer();
            mTimer.Interval = TimeSpan.FromMilliseconds(300);
            mTimer.Tick += MTimer_Tick;
            mTimer.Start();
        }


        private void MTimer_Tick(object sender, EventArgs e)
        {
            if (!IsChatting)
                return;

            // Uses the same glyph as LetsChat, so either side can strip what the other added.
            string border = "▍";
            cursor = (cursor + 1) % 2;
            if (Messages.Count > 0)
            {
                MessageViewModel msg = Messages[Messages.Count - 1];
                // Same lock as the stream reader, so the strip and re-append cannot interleave
                // with an incoming delta.
                lock (msg)
                {
                    msg.Content = msg.Content.Replace(border, "");
                    Messages[Messages.Count - 1].Content += (cursor % 2 == 0) ? border : "";
                }
            }

            // Raised on every tick while chatting, even when Messages is empty.
            MessageAdded.Invoke();
        }
    }
}
