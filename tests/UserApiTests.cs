/*
 * Exercises the user session and the Api client against the HTTP server that ApiServerFixture
 * starts from data.json on a loopback port. The "api" collection gives all these tests one server,
 * whose data changes as they run. UserSession.Instance is one shared session, so every test signs
 * in or logs out for itself before it relies on session state. The server hands out SMS codes
 * through IssuedCode and marks orders paid through MarkPaid, which lets the tests finish flows
 * that otherwise need a phone or a payment. Some tests put changed data back where other tests
 * depend on it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SYRERIX.User;
using SYRERIX.User.Models;
using SYRERIX.User.Role;
using SYRERIX.User.Transforms;
using Xunit;
using UserSession = SYRERIX.User.User;

namespace SYRERIX.Tests
{
    [Collection("api")]
    public class UserApiTests
    {
        /// <summary>
        /// Phone numbers of the two seeded accounts. Li signs in with secret2 and is a VIP; Wang
        /// signs in with secret1 and is a plain member.
        /// </summary>
        private const string Wang = "13800000001", Li = "13800000002";
        /// <summary>
        /// Canned sign-in response for user id 2, with Li's mobile, a VIP flag and token "t". It is
        /// fed straight to LoginResolution, and tests edit it by string replacement to make the id
        /// a string or to drop the age field.
        /// </summary>
        private const string QrSignIn = "{\"code\":1,\"msg\":\"ok\",\"data\":{\"token\":\"t\",\"user\":{\"id\":2,\"rewrite_number\":5,\"wechat\":\"w\",\"sex\":0,\"age\":null,"
            + "\"mobile\":\"13800000002\",\"identity_type\":\"teacher\",\"realname\":\"李老师\",\"avatar\":\"\",\"status\":true,\"is_vip\":true}}}";
        private readonly ApiServerFixture fixture;

        public UserApiTests(ApiServerFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Asserts success, so a failed sign-in stops the test here rather than at a later, less
        /// clear assertion.
        /// </summary>
        private static async Task SignIn(string phone, string password)
        {
            Assert.True((await UserSession.Instance.Login(phone, password, LoginType.Phone)).IsOK());
        }

        [Fact]
        public async Task PasswordLoginSetsTheSessionAndRolesAndLogoutClearsThem()
        {
            // A wrong password fails with the server's own message, carried over unchanged into
            // Message.
            var wrong = await UserSession.Instance.Login(Li, "nope", LoginType.Phone);
            Assert.False(wrong.IsOK());
            Assert.Equal("手机号或密码错误", wrong.Message);

            await SignIn(Li, "secret2");
            Assert.True(UserSession.Instance.Logged);
            Assert.Equal("李老师", UserSession.Instance.RealName);
            // Role checks read the current session. Li is a VIP; after signing in as Wang the
            // session is a member but not a VIP; after Logout only Guest holds.
            Assert.True(new VIP().Check());

            await SignIn(Wang, "secret1");
            Assert.True(new Member().Check());
            Assert.False(new VIP().Check());

            await UserSession.Instance.Logout();
            Assert.False(UserSession.Instance.Logged);
            Assert.True(new Guest().Check());
            Assert.False(new Member().Check());
        }

        [Fact]
        public async Task SmsLoginTakesOnlyTheIssuedCode()
        {
            // The server files the code under the phone and the template that SMS_Type.SignIn
            // selects, "szt_login". A guessed 000000 fails, and the issued code signs in once and
            // is refused the second time.
            Assert.True((await Api.Instance.RequestVerifyCode(Li, SMS_Type.SignIn)).IsOK());
            var code = fixture.Server.IssuedCode(Li, "szt_login");
            Assert.False((await UserSession.Instance.Login(Li, "000000", LoginType.SMS)).IsOK());
            var result = await UserSession.Instance.Login(Li, code, LoginType.SMS);
            Assert.True(result.IsOK());
            Assert.Equal(Li, result.Data.Mobile);
            Assert.False((await UserSession.Instance.Login(Li, code, LoginType.SMS)).IsOK());
        }

        [Fact]
        public async Task GetResourcesFiltersByTypeTagAndKeywordAndPages()
        {
            await SignIn(Li, "secret2");
            // There are three images in all. Two per page gives TotalPage 2 and a second page
            // holding one image. Tag id 2 narrows the list to two images, and the keyword 春天
            // matches ids 1 and 3.
            var all = await Api.Instance.GetResources(ResourceType.Img, null, 1, 2);
            Assert.True(all.IsOK());
            Assert.Equal(new[] { "春天", "动物" }, all.Data.Tags.Select(t => t.Name));
            Assert.Equal(2, all.Data.Resources.Length);
            Assert.Equal(2, all.Data.TotalPage);

            var second = await Api.Instance.GetResources(ResourceType.Img, null, 2, 2);
            Assert.Equal("春天的小鸟", second.Data.Resources.Single().Title);

            var tagged = await Api.Instance.GetResources(ResourceType.Img, 2, 1, 20);
            Assert.Equal(new[] { "小猫", "春天的小鸟" }, tagged.Data.Resources.Select(r => r.Title));

            var keyword = await Api.Instance.GetResources(ResourceType.Img, null, 1, 20, "春天");
            Assert.Equal(new[] { 1, 3 }, keyword.Data.Resources.Select(r => r.Id));
        }

        [Fact]
        public async Task CollectTogglesAndFavoritesFollow()
        {
            await SignIn(Li, "secret2");
            // CollectResource toggles. The first call adds song 6, so the song favourites group
            // counts 1 and both the favourite search and the plain listing mark it collected. The
            // second call removes it, leaving no song group and an empty favourite list.
            Assert.True((await Api.Instance.CollectResource(ResourceType.Song, 6)).IsOK());
            var groups = await Api.Instance.GetFavorites();
            Assert.Equal(1, groups.Data.collects.Single(c => c.material_type == "song").num);
            var found = await Api.Instance.SearchFavorites("小星", 1, 20, ResourceType.Song);
            Assert.Equal("song", found.Data.Resources.Single().Type);
            Assert.True(found.Data.Resources.Single().IsCollect);
            Assert.True((await Api.Instance.GetResources(ResourceType.Song, null)).Data.Resources.Single().IsCollect);

            await Api.Instance.CollectResource(ResourceType.Song, 6);
            Assert.DoesNotContain((await Api.Instance.GetFavorites()).Data.collects, c => c.material_type == "song");
            Assert.Empty((await Api.Instance.SearchFavorites("", 1, 20)).Data.Resources);
        }

        [Fact]
        public async Task RewritesChargeTheQuotaAndRefuseBeyondIt()
        {
            await SignIn(Li, "secret2");
            // The quota drops by the characters rewritten. A whole resource costs its Content
            // length and RewriteExtr("老师好") costs 3, so after UpdateInfo the count is before minus
            // Content.Length minus 3.
            var before = (await Api.Instance.GetUserInfo()).Data.userinfo.rewrite_number;
            var resource = (await Api.Instance.GetResources(ResourceType.ReferenceSource, null)).Data.Resources.Single();
            var rewritten = await Api.Instance.ReWrite(resource.ResId);
            Assert.Equal("教师带着学员在春季里愉快地求学。", rewritten.Data.content);

            var text = await Api.Instance.RewriteExtr("老师好");
            Assert.Equal("教师好", text.Data.content);
            await UserSession.Instance.UpdateInfo();
            Assert.Equal(before - resource.Content.Length - 3, UserSession.Instance.RewriteCharacterCount);

            // Wang asks for 501 characters and is refused with the quota message.
            await SignIn(Wang, "secret1");
            var tooLong = await Api.Instance.RewriteExtr(new string('字', 501));
            Assert.False(tooLong.IsOK());
            Assert.Equal("改写字数不足", tooLong.Message);
        }

        [Fact]
        public async Task DownloadSavesTheFileAndReportsAMissingOne()
        {
            await SignIn(Li, "secret2");
            var video = (await Api.Instance.GetResources(ResourceType.Video, null)).Data.Resources.Single();
            // The temp file is deleted after the first check. Its path is then reused only as the
            // target for the missing file, which fails with the message NotFound.
            var local = Path.GetTempFileName();
            Assert.True((await Api.Instance.Download(video.FileUrl, local)).IsOK());
            Assert.Equal("class opening", File.ReadAllText(local));
            File.Delete(local);

            var missing = await Api.Instance.Download(fixture.Server.BaseAddress + "/files/999.mp4", local);
            Assert.False(missing.IsOK());
            Assert.Equal("NotFound", missing.Message);
        }

        [Fact]
        public async Task ChangePasswordChecksTheOriginal()
        {
            await SignIn(Wang, "secret1");
            // A wrong original password is refused, and after the change the old password no
            // longer signs in. The last call restores secret1, because other tests sign Wang in
            // with it.
            Assert.False((await Api.Instance.ChangePassword("wrong", "x")).IsOK());
            Assert.True((await Api.Instance.ChangePassword("secret1", "changed")).IsOK());
            Assert.False((await UserSession.Instance.Login(Wang, "secret1", LoginType.Phone)).IsOK());
            await SignIn(Wang, "changed");
            Assert.True((await Api.Instance.ChangePassword("changed", "secret1")).IsOK());
        }

        [Fact]
        public async Task UpdateInformationNeedsTheCodeSentForIt()
        {
            await SignIn(Li, "secret2");
            // A made-up code is refused; the code that works is the one issued for
            // SMS_Type.SignUp, under "szt_register". The realname sent is unchanged, so the
            // realname check in the password-login test still holds, and the new WeChat id shows
            // in the next login's data.
            Assert.False((await Api.Instance.UpdateInformation("李明", Li, "1", "li_t")).IsOK());
            await Api.Instance.RequestVerifyCode(Li, SMS_Type.SignUp);
            var code = fixture.Server.IssuedCode(Li, "szt_register");
            Assert.True((await Api.Instance.UpdateInformation("李老师", Li, code, "li_t2")).IsOK());
            Assert.Equal("li_t2", (await UserSession.Instance.Login(Li, "secret2", LoginType.Phone)).Data.WeChat);
        }

        [Fact]
        public async Task WriteMemoIsStoredWithTheResource()
        {
            await SignIn(Li, "secret2");
            // The memo is attached to case 7 and comes back on that item with IsRemark set and the
            // text in RemarkContent.
            Assert.True((await Api.Instance.WriteMemo("用于导入", 7, ResourceType.Case)).IsOK());
            var item = (await Api.Instance.GetResources(ResourceType.Case, null)).Data.Resources.Single();
            Assert.True(item.IsRemark);
            Assert.Equal("用于导入", item.RemarkContent);
        }

        [Fact]
        public async Task OrdersStayUnpaidUntilTheBillingServiceSaysSo()
        {
            await SignIn(Wang, "secret1");
            var goods = await Api.Instance.GetGoods();
            var good = goods.Data.byteTypes.First();
            // The order amount is the price times 100 as a whole number, and an amount of 1 is
            // refused. Math.Round avoids a bare cast cutting, for example, 0.29 × 100 =
            // 28.999999999999996 down to 28.
            Assert.False((await Api.Instance.RewritePlaceOrder(good.word_number, 1)).IsOK());
            var order = await Api.Instance.RewritePlaceOrder(good.word_number, (int)Math.Round(good.price * 100));
            var no = order.Data.out_trade_no;
            // The WeChat code URL is built from the trade number. The order stays at status 0
            // until MarkPaid tells the server it was paid, then reads 1, and an unknown trade
            // number fails.
            Assert.Equal("weixin://wxpay/bizpayurl?pr=" + no, (await Api.Instance.WechatPay(no)).Data.wx_code_url);
            Assert.Contains(no, await Api.Instance.AliPay(no));
            Assert.Equal(0, (await Api.Instance.GetOrderStatus(no)).Data.status);
            fixture.Server.MarkPaid(no);
            Assert.Equal(1, (await Api.Instance.GetOrderStatus(no)).Data.status);
            Assert.False((await Api.Instance.WechatPay("none")).IsOK());
        }

        [Fact]
        public async Task LoginResolutionSignsInOrAsksToBindAPhone()
        {
            // Starts logged out, so the test can show that a response with only a unionid leaves
            // the session logged out while still returning the UnionId to bind.
            await UserSession.Instance.Logout();
            var unbound = UserSession.Instance.LoginResolution("{\"code\":1,\"msg\":\"ok\",\"data\":{\"unionid\":\"union-new\"}}");
            Assert.Equal("union-new", unbound.Data.UnionId);
            Assert.False(UserSession.Instance.Logged);

            await Api.Instance.RequestVerifyCode(Li, SMS_Type.Binding);
            // Binding takes the code issued under "szt_bind"; a wrong code is refused.
            Assert.True((await Api.Instance.BindPhone(Li, "union-new", fixture.Server.IssuedCode(Li, "szt_bind"))).IsOK());
            Assert.False((await Api.Instance.BindPhone(Li, "union-new", "1")).IsOK());

            // With the id given as a string, the response fails and the session stays logged out.
            var mistyped = UserSession.Instance.LoginResolution(QrSignIn.Replace("\"id\":2", "\"id\":\"two\""));
            Assert.False(mistyped.IsOK());
            Assert.False(UserSession.Instance.Logged);

            // The well-formed response signs in with the VIP role and the response's mobile. With
            // the age key removed entirely, Age reads null, the same as an explicit null.
            var bound = UserSession.Instance.LoginResolution(QrSignIn);
            Assert.True(UserSession.Instance.Logged);
            Assert.Equal(RoleType.Vip, UserSession.Instance.Role);
            Assert.Equal(Li, UserSession.Instance.MobilePhone);
            Assert.Equal("t", bound.Data.Token);
            Assert.Null(UserSession.Instance.LoginResolution(QrSignIn.Replace("\"age\":null,", "")).Data.Age);
        }

        [Fact]
        public async Task FavoritesSearchOfASessionTheServerRefusesGivesItsMessage()
        {
            // LoginResolution sets the session locally with token "t", which the server does not
            // know. The search is therefore refused and the server's message comes through.
            UserSession.Instance.LoginResolution(QrSignIn);
            var refused = await Api.Instance.SearchFavorites("", 1, 20);
            Assert.False(refused.IsOK());
            Assert.Equal("请先登录", refused.Message);
        }

        [Fact]
        public async Task ChatCompletionReadsTheStreamedAnswer()
        {
            await SignIn(Li, "secret2");
            // ChatParams builds the request body. Start sends it over the Api's HttpClient, and
            // Read is then called until IsComplete, joining the streamed pieces.
            var chat = new ChatParams();
            chat.Add("user", "老师和学生");
            var completion = new ChatCompletion(Api.Instance.GetHttpClient(), "/api/frontword/aiGpt", chat.Serialize());
            await completion.Start();
            var answer = "";
            while (!completion.IsComplete()) answer += await completion.Read();
            Assert.Equal("教师和学员", answer);
        }

        [Fact]
        public void TransformsGiveFailedResultsForMalformedJson()
        {
            // Translate turns malformed or incomplete JSON into a failed result instead of
            // throwing. An empty data object gives null Data, plain text gives null Data, and a
            // truncated "{" gives Code 0. A chat reply whose nested res string has no choices
            // gives null Choices along with a Message.
            var page = Transform<ResourceList, ResourcesList>.Instance.Translate("{\"code\":1,\"msg\":\"\",\"data\":{}}");
            Assert.Null(page.Data);
            Assert.False(page.IsOK());
            Assert.False(Api.Instance.TranslateResourceList("{\"code\":1,\"msg\":\"\",\"data\":{}}").IsOK());
            Assert.Null(Api.Instance.TranslateResourceList("not json").Data);
            Assert.Equal(0, Api.Instance.TranslateCollectResponse("{").Code);
            Assert.NotNull(new SYRERIX.User.Transforms.Account().Translate("[]").Message);
            var chat = new Chat().Translate("{\"code\":1,\"msg\":\"\",\"data\":{\"res\":\"{\\\"created\\\":-1}\"}}");
            Assert.Null(chat.Data.Choices);
            Assert.NotNull(chat.Message);
            Assert.False(chat.IsOK());
        }

        [Fact]
        public void EveryResourceTypeComesBackFromItsServerName()
        {
            // Round trip over every ResourceType value: each maps to a server name and back to
            // itself, so no two types share a name.
            foreach (ResourceType type in Enum.GetValues(typeof(ResourceType)))
            {
                Assert.Equal(type, Utils.ResourceStringToType(Utils.ResourceTypeToString(type)));
            }
        }
    }
}
